/*
 * Stores the highest unlocked skin index as one 4-byte int in skin.gd under
 * Application.persistentDataPath, overwriting the file on each save.
 */
using UnityEngine;
using System.IO;

public static class Save  {

    private static int skins;
	
    public static void saveSkins(int skins) {

        Save.skins = skins;

        FileStream stream = File.Create(Application.persistentDataPath + "/skin.gd");
        BinaryWriter writer = new BinaryWriter(stream);
        writer.Write(Save.skins);
        writer.Close();

    }

    public static int loadSkins() {
        if(File.Exists(Application.persistentDataPath + "/skin.gd")) {
            FileStream stream = File.Open(Application.persistentDataPath + "/skin.gd", FileMode.Open);
            // A missing file, or one that is not exactly sizeof(int) bytes, yields 0, the default
            // skin index.
            if (stream.Length != sizeof(int)) {
                stream.Close();
                return 0;
            }
            BinaryReader reader = new BinaryReader(stream);
            skins = reader.ReadInt32();
            reader.Close();
            return skins;
        }
        return 0;
    }
}
