using UnityEngine;

/// <summary>
/// The rider's skins. The selected one is kept in PlayerPrefs.
/// </summary>
public static class CharacterManager
{
	public static int elements = 3;

	//  [nameKey, texturePath, storeUnlockId]
	//first skin is free
	public static string[,] skins = new string[,]{
		{"skin_default", "Textures/Characters/skin_default", string.Empty},
		{"skin_light", "Textures/Characters/skin_light", StoreAssets.SUIT_LIGHT_ID},
		{"skin_darkblue", "Textures/Characters/skin_darkblue", StoreAssets.SUIT_DARKBLUE_ID},
		{"skin_phoenix", "Textures/Characters/skin_phoenix", StoreAssets.SUIT_PHOENIX_ID},
	};

	private const string SELECTED_SKIN_KEY = "selectedSkin";

	public static int selectedSkinId = 0;

	public static void Init()
	{
		selectedSkinId = PlayerPrefs.GetInt(SELECTED_SKIN_KEY, 0);
	}

	private static int Count()
	{
		return skins.Length / elements;
	}

	public static Texture2D GetSkinTexture(int _id)
	{
		return (Texture2D)Resources.Load(skins[_id, 1]);
	}

	public static Texture2D GetSelectedSkinTexture()
	{
		return GetSkinTexture(selectedSkinId);
	}

	public static string GetSkinName(int _id)
	{
		return LocalisedText.GetInstance().Get(skins[_id, 0]);
	}

	public static int GetNextSkinId(int _id)
	{
		return (_id + 1) % Count();
	}

	public static int GetPreviousSkinId(int _id)
	{
		return (_id + Count() - 1) % Count();
	}

	/// <summary>
	/// A skin without a store item is free; the others once their item is purchased.
	/// </summary>
	public static bool IsUnlock(int _id)
	{
		return skins[_id, 2] == string.Empty || StoreManager.GetInstance().IsItemPurchased(skins[_id, 2]);
	}

	public static void SelectSkin(int _id)
	{
		selectedSkinId = _id;
		PlayerPrefs.SetInt(SELECTED_SKIN_KEY, _id);
		PlayerPrefs.Save();
	}

	public static string GetStoreId(int _id)
	{
		return skins[_id, 2];
	}
}
