/*
 * Finds a texture in three places in turn: a Unity Resources asset at directory/name, a PNG cached
 * under the persistent data path, then a download from CdnUrl plus the same relative path, saved
 * to that cache on success. Both LoadTextureFromAnywhere overloads wrap the caller's target in a
 * callback for GetTextureFromAnywhere, and CdnUrl is shared static state prefixed to every
 * download address.
 */
using UnityEngine;
using System.IO;
using System;

public static class GetTextureUtils {

    public static string CdnUrl = string.Empty;

    public static void SetCdnUrl(string cdnUrl) {
        CdnUrl = cdnUrl;
    }

    public static void LoadTextureFromAnywhere(UITexture destination, string directory, string name, Action<UITexture, Texture2D> providedCallback = null) {

        Action<Texture2D> cb = (Texture2D loadedTexture) => {
            // A UnityEngine.Object destroyed before a late download finishes compares equal to
            // null, so nothing is applied.
            if (destination != null) {
                if (providedCallback != null) {
                    providedCallback(destination, loadedTexture);

                } else {
                    destination.gameObject.SetActive(false);
                    destination.mainTexture = loadedTexture;
                    destination.gameObject.SetActive(true);
                }
            }
        };
        GetTextureFromAnywhere(directory, name, cb);
    }

    public static void LoadTextureFromAnywhere(Material destination, Color glossRGBA, string directory, string name, Action<Material, Texture2D, Color> providedCallback = null) {

        Action<Texture2D> cb = (Texture2D loadedTexture) => {
            if (destination != null) {
                if (providedCallback != null) {
                    providedCallback(destination, loadedTexture, glossRGBA);

                } else {
                    destination.mainTexture = loadedTexture;
                    destination.SetColor("_Gloss", glossRGBA);
                }
            }
        };
        GetTextureFromAnywhere(directory, name, cb);
    }

    public static void GetTextureFromAnywhere(string directory ,string name, Action<Texture2D> cb) {

        string localPathname = name;

        // For example directory "ui" and name "icon" give "ui/icon", while an empty directory
        // leaves "icon".
        if (directory != string.Empty) {
            localPathname = directory + "/" + name;
        }

        // The explicit cast throws if the asset at this path is not a Texture2D.
        Texture2D texture = (Texture2D) Resources.Load(localPathname);
        if (texture != null) {
            if (cb != null) {
                cb(texture);
            }
            return;
        }

        // For example "ui/icon" becomes persistentDataPath/ui/icon.png on disk and CdnUrl +
        // "ui/icon.png" on the network.
        string fileName = localPathname + ".png";
        string localFilePathName = Application.persistentDataPath + "/" + fileName;
        string netFilePathName = CdnUrl + fileName ;

        if (File.Exists(localFilePathName)) {
            byte[] bytes = File.ReadAllBytes(localFilePathName);
            // An empty cache file falls through to the download, which rewrites it.
            if (bytes.Length > 0) {
                int height = Math.Abs(BitConverter.ToInt32(bytes, 16));
                int width = Math.Abs(BitConverter.ToInt32(bytes, 20));

                byte[] headerWidthHeightBytes = new byte[8];

                int i;
                // Copying bytes 16 to 23 in reverse makes headerWidth read bytes 20 to 23 and
                // headerHeight bytes 16 to 19 in the opposite byte order to the reads above.
                for (i = 0; i < 8; i++) {
                    headerWidthHeightBytes[i] = bytes[23 - i];
                }

                int headerWidth = Math.Abs(BitConverter.ToInt32(headerWidthHeightBytes, 0));
                int headerHeight = Math.Abs(BitConverter.ToInt32(headerWidthHeightBytes, 4));

                int skipWidth = height;
                int skipHeight = width;

                if (headerWidth < height) {
                    skipWidth = headerWidth;
                    skipHeight = headerHeight;

                }

                // These sizes only seed the texture; LoadImage resizes it to the image in the
                // file.
                texture = new Texture2D(skipWidth, skipHeight);
                texture.LoadImage(bytes);
                if (cb != null) {
                    cb(texture);
                }
                return;
            }
        }

        // Runs asynchronously; cb fires later, and never on error or a null result.
        WwwHandler.GetNonSslRequest<Texture2D>(netFilePathName, (object obj, bool isError) => {

            if (isError == false && obj != null) {
                texture = obj as Texture2D;
                // Re-encoding as PNG keeps the cache in the form the disk branch reads back.
                byte[] bytes = (obj as Texture2D).EncodeToPNG();

                new FileInfo(localFilePathName).Directory.Create();
                File.WriteAllBytes(localFilePathName, bytes);

                if (cb != null) {
                    cb(texture);
                }
            }
        }, null, null);
    }

}
