// Stand-in for the AudioCenter audio plug-in (not the real one): there is no audio device, so
// sounds only get ids and playSound records the file names played.
using System.Collections.Generic;
using UnityEngine;

public static class AudioCenter {
    private static readonly List<string> files = new List<string>();
    private static readonly List<string> played = new List<string>();

    // (stand-in) The file names played, oldest first.
    public static IReadOnlyList<string> Played { get { return played; } }

    // The same file name always gives the same id; ids start at 1.
    public static int loadSound(string file) {
        int index = files.IndexOf(file);
        if (index < 0) {
            files.Add(file);
            index = files.Count - 1;
        }
        return index + 1;
    }

    public static void playSound(int id, float volume) {
        if (id < 1 || id > files.Count) {
            Debug.LogWarning("AudioCenter: no sound loaded with id " + id);
            return;
        }
        played.Add(files[id - 1]);
    }

    internal static void ResetStandIn() {
        files.Clear();
        played.Clear();
    }
}
