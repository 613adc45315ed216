/*
 * Tests LocalisedText directly through a subclass that edits its language tables. It covers
 * fallback from a missing or empty text to English and then to the key, tag substitution and its
 * limits, choosing a language by code, and cycling through the languages.
 */
using System;
using Player;
using Xunit;

public class LocalisedTextTests : Play
{
	/// <summary>
	/// Reaches the protected tables so that a test can add, blank or remove one entry; it starts in
	/// English.
	/// </summary>
	class Probe : LocalisedText
	{
		public Probe() : base("en") { }
		public void Put(string language, string key, string value) { m_Languages[language][key] = value; }
		public void Drop(string language, string key) { m_Languages[language].Remove(key); }
	}

	static Probe Text()
	{
		// Starts the host before building each Probe, so every test gets a fresh one.
		Host.Start();
		return new Probe();
	}

	[Fact]
	public void AMissingOrEmptyTextFallsBackToEnglishThenToTheKey()
	{
		Probe text = Text();
		text.SetLanguage("fr");
		Assert.Equal("Aide", text.Get("help"));
		text.Drop("fr", "help");
		text.Put("fr", "credits", string.Empty);
		Assert.Equal("Help", text.Get("help"));
		Assert.Equal("Credits", text.Get("credits"));
		Assert.Equal("no_such_key", text.Get("no_such_key"));
	}

	[Fact]
	public void GetTaggedFillsItsTagsClearsThemAndStopsAtAnUnsetOne()
	{
		Probe text = Text();
		// Spaces inside braces are ignored. GetTagged clears its tags afterwards, so a later
		// GetTag returns empty.
		text.Put("en", "t", "{a} and { b }");
		Assert.Equal("1 and 2", text.GetTagged("t", "a", "1", "b", "2"));
		Assert.Equal(string.Empty, text.GetTag("a"));
		text.Put("en", "u", "{a} {zz} {b}");
		// An unset tag stops substitution: {zz} and everything after it stay literal, even though
		// b was supplied.
		Assert.Equal("1 {zz} {b}", text.GetTagged("u", "a", "1", "b", "2"));
		Assert.Equal("I rode 42 points on the ice!", text.GetTagged("share_arcade_title", "score", "42"));
	}

	[Fact]
	public void AStrayClosingBraceBeforeATagIsKeptAndAnUnclosedTagThrows()
	{
		Probe text = Text();
		text.Put("en", "v", "x } {a}");
		// A closing brace with no opening one before it is kept as text.
		Assert.Equal("x } 1", text.GetTagged("v", "a", "1"));
		text.Put("en", "w", "{a} {b");
		// An opening brace that is never closed throws a plain Exception.
		Assert.Throws<Exception>(() => text.GetTagged("w", "a", "1"));
	}

	[Fact]
	public void SetLanguageFallsBackToTheTwoLetterCodeThenToEnglish()
	{
		Probe text = Text();
		// fr-CA falls back to the two-letter fr and returns true. de has no match, so English is
		// chosen and false is returned.
		Assert.True(text.SetLanguage("fr-CA"));
		Assert.Equal("fr", text.m_CurrentLanguage);
		Assert.Equal("français", text.m_NativeLanguageName);
		Assert.False(text.SetLanguage("de"));
		Assert.Equal("en", text.m_CurrentLanguage);
		Assert.Equal("English", text.m_NativeLanguageName);
	}

	[Fact]
	public void SelectNextLanguageWrapsAround()
	{
		Probe text = Text();
		// From English the next language is French, and the one after that wraps back to English.
		text.SelectNextLanguage();
		Assert.Equal("fr", text.m_CurrentLanguage);
		text.SelectNextLanguage();
		Assert.Equal("en", text.m_CurrentLanguage);
	}
}
