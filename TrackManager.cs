/*
 * Keeps the track table and the unlock state of each track. Each row of tracks holds five strings,
 * and the row order sets which track is "next". A track counts as unlocked when the PlayerPrefs
 * key made of its code name plus "unlock" exists, and the stored value is never read. Store
 * purchases map to rows through the fifth column, and unlocking can also force open the matching
 * level's gate.
 */
using UnityEngine;
using Soomla.Levelup;

public static class TrackManager
{
    /// <summary>
    /// Column count of tracks. tracks.Length / elements gives the row count, 55 / 5 = 11, so this
    /// must match the table width.
    /// </summary>
    public static int elements = 5;

    //  [trackNameInCode, trackNameKey, leaderboardId, descriptionKey, storeUnlockId]
    //first track must be unlock by default
    public static string[,] tracks = new string[,]{
        {"Sochi", "sochi", "LEADERBOARD_ID_SOCHI", "sochidesc", StoreAssets.UNLOCK_SOCHI_ID},
        {"Konigssee", "konigssee", "LEADERBOARD_ID_KONIGSSEE", "konigsseedesc", StoreAssets.UNLOCK_SOCHI_ID},
        {"Track1", "track1", "LEADERBOARD_ID_TRACK1", "track1desc", string.Empty},
        {"Track2", "track2", "LEADERBOARD_ID_TRACK2", "track2desc", StoreAssets.UNLOCK_TRACK2_ID},
        {"Track3", "track3", "LEADERBOARD_ID_TRACK3", "track3desc", StoreAssets.UNLOCK_TRACK3_ID},
        {"Track4", "track4", "LEADERBOARD_ID_TRACK4", "track4desc", StoreAssets.UNLOCK_TRACK4_ID},
        {"Track5", "track5", "LEADERBOARD_ID_TRACK5", "track5desc", StoreAssets.UNLOCK_TRACK5_ID},
        {"Track6", "track6", "LEADERBOARD_ID_TRACK6", "track6desc", StoreAssets.UNLOCK_TRACK6_ID},
        {"Track7", "track7", "LEADERBOARD_ID_TRACK7", "track7desc", StoreAssets.UNLOCK_TRACK7_ID},
        {"Track8", "track8", "LEADERBOARD_ID_TRACK8", "track8desc", StoreAssets.UNLOCK_TRACK8_ID},
        {"Track9", "track9", "LEADERBOARD_ID_TRACK9", "track9desc", StoreAssets.UNLOCK_TRACK9_ID},
    };

    /// <summary>
    /// Guarantees "Track1" is unlocked. Calling it repeatedly is harmless.
    /// </summary>
    public static void Init()
    {
        if (!IsTrackUnlock("Track1"))
            UnlockTrack("Track1");
    }

    public static bool IsTrackUnlock(string _id)
    {      
        // Only the presence of the key matters.
        return PlayerPrefs.HasKey(_id + "unlock");
    }

    public static bool NextTrackIsUnlock(string _id)
    {
        int idCurrentTrack = FindTrackIndex(_id);

        // For the last row there is no next track, so this returns false instead of indexing past
        // the table.
        if (!IsLastTrack( idCurrentTrack ))
            return PlayerPrefs.HasKey(tracks[idCurrentTrack + 1,0] + "unlock");
        else
            return false;
    }

    public static string GetNextTrackKey(string _id)
    {
        int idCurrentTrack = FindTrackIndex(_id);
        // No last-row check here, so the caller must not pass the last track, because index+1
        // would be out of range.
        return tracks[idCurrentTrack + 1,0];
    }

    public static void UnlockNextTrack(string _id)
    {
        int idCurrentTrack = FindTrackIndex(_id);
        // Unlocking past the last track does nothing.
        if (!IsLastTrack(idCurrentTrack)) {
            string nextTrackCode = tracks [idCurrentTrack + 1, 0];
            UnlockTrack (nextTrackCode);
        }
    }

    public static void UnlockTrack(string _id)
    {
        // Save is called on each unlock, so the state persists immediately.
        PlayerPrefs.SetInt (_id + "unlock",1);
        PlayerPrefs.Save();
    }
        
    public static bool IsLastTrack(string _id)
    {
        int idCurrentTrack = FindTrackIndex(_id);

        // With 11 rows the last index is 10.
        if (idCurrentTrack == tracks.Length / elements - 1)
            return true;

        return false;
    }

    public static bool IsLastTrack(int _id)
    {
        if (_id == tracks.Length / elements - 1)
            return true;

        return false;
    }

    public static int FindTrackIndex(string _id)
    {
        //Meant to be passed by *code name*
        for( int i = 0; i < tracks.Length / elements; i++)
        {
            // Compares the code name (column 0). The first match wins.
            if (tracks[i,0] == _id)
                return i;
        }

        // Unknown names throw, so every method that looks up an index fails the same way.
        throw new System.Exception("Not Found index");
    }

    public static void UnlockTrackByStoreId(string _id)
    {
        for( int i = 0; i < tracks.Length / elements; i++)
        {
            // Matches column 4. Only the first matching row is unlocked, because the method
            // returns right after it.
            if (tracks[i, 4] == _id)
            {
                UnlockTrack(tracks[i, 0]);
                // Levels without a gate are already open.
                if (SoomlaLevelUp.GetLevel(tracks [i, 0]).Gate != null)
                    SoomlaLevelUp.GetLevel(tracks [i, 0]).Gate.ForceOpen (true);
                // An id that matches no row leaves every track unchanged.
                return;
            }
        }
    }

    public static bool IsAllTracksUnlocked()
    {
        // Returns false at the first locked row.
        for( int i = 0; i < tracks.Length / elements; i++)
        {
            if (!IsTrackUnlock(tracks[i, 0]))
            {
                return false;
            }
        }

        return true;
    }

    public static void UnlockAllTracks()
    {
        // Every track is unlocked in PlayerPrefs; levels without a gate are already open.
        for (int i = 0; i < tracks.Length / elements; i++)            
        {
            // Opens the gate before writing the PlayerPrefs key for each row.
            if (SoomlaLevelUp.GetLevel (tracks [i, 0]).Gate != null) {
                SoomlaLevelUp.GetLevel (tracks [i, 0]).Gate.ForceOpen (true);
            }
            UnlockTrack (tracks [i, 0]);
        }
    }
}
