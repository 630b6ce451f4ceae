/*
 * Writes and reads text files under Application.persistentDataPath, building each path from a file
 * name plus an extension that defaults to ".txt".
 */
using System.IO;
using UnityEngine;

public static class FileUtility {
    
    [ContextMenu("GenerateMonsterSheet")]
    public static void GenerateTextFile(string content, string fileName, string fileExtension = ".txt")
    {
        var path = Application.persistentDataPath + "/" + fileName + fileExtension;
        // A missing file is first created empty. The StreamWriter below then replaces its contents
        // with the content and a line ending.
        if (!File.Exists(path))
        {
            using (FileStream fs = File.Create(path))
            {
                // GetBytes on an empty string returns no bytes, so nothing is written here.
                byte[] title = new System.Text.UTF8Encoding(true).GetBytes(string.Empty);
                fs.Write(title, 0, title.Length);
            }            
        }
        using (StreamWriter writer = new StreamWriter(path))
        {
            writer.WriteLine(content);
        }
    }

    public static string ReadTextFile(string fileName, string fileExtension = ".txt")
    {
        var path = Application.persistentDataPath + "/" + fileName + fileExtension;
        using (StreamReader reader = new StreamReader(path))
        {            
            // Only the first line is returned, or null for an empty file. A missing file makes the
            // StreamReader constructor throw.
            var content = reader.ReadLine();
            return content;
        }
    }
}
