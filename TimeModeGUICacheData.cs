/// <summary>
/// Plain data holder with an id, time text, track info text and an open flag.
/// </summary>
class TimeModeGUICacheData
{
    public string id;
    public string time;
    public string trackInfo;
    public bool isOpen;
}
