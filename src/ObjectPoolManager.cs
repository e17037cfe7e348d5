/*
 * Loads Unity objects by path and caches them by file name in one static dictionary shared by all
 * callers. A lookup first tries the built-in Resources folder, then falls back to an asset bundle
 * file under the persistent data path. That file is read raw or decrypted with the static DES
 * provider, depending on Common.IsEncryptDir. InitializeCryptoProvider must run before any
 * encrypted bundle is loaded, because ResourceLoad passes cryptoProvider on as it is. DecryptFile
 * and DecryptMemory share one test: data whose first five bytes read as "Unity" is returned
 * untouched, and anything else goes through the decryptor.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

public class ObjectPoolManager : MonoBehaviour
{
    private static readonly string SECRET_KEY = "CHANGEME";
    /// <summary>
    /// Null until InitializeCryptoProvider runs; ResourceLoad hands it to DecryptFile for encrypted
    /// directories.
    /// </summary>
    public static DESCryptoServiceProvider cryptoProvider = null;

    /// <summary>
    /// Keyed by file name alone, so two paths ending in the same file name share one cached entry;
    /// Release empties it.
    /// </summary>
    static Dictionary<string, Object> resourcePoolDatabase = new Dictionary<string, Object>();
    
    public static void Release()
    {
        resourcePoolDatabase.Clear();
    }

    /// <summary>
    /// Returns the cached object if there is one. A missing entry, or one that Unity's overloaded
    /// == treats as null (such as a destroyed object), triggers a reload, and the result is stored
    /// back even when it is null.
    /// </summary>
    public static Object GetResource(string path, string fileName, Common.FileType fileType = Common.FileType.prefab)
    {
        Object o;
        resourcePoolDatabase.TryGetValue(fileName, out o);
        if (null == o)
        {
            o = ResourceLoad(path + "/" + fileName, fileType);
            resourcePoolDatabase[fileName] = o;
        }

        return o;
    }

    static Object ResourceLoad(string filePath, Common.FileType fileTypeforLoadEditor = Common.FileType.prefab)
    {
        // Resources.Load takes a path relative to a Resources folder, without extension; the disk
        // bundle is tried only on a miss.
        Object o = Resources.Load(filePath);
        if (null != o)
            return o;

        string patch_filePath = ResourcePath.PatchFileFullPathFromDisk + "/";

        AssetBundle assetBundle = null;


		byte[] byteData;
		
		if (Common.IsEncryptDir(patch_filePath + filePath))
		{
			byteData = DecryptFile(patch_filePath + filePath, cryptoProvider);
		}
		else
		{
			// Unencrypted bundles are read whole into memory, since LoadFromMemory needs the full
			// byte array.
			FileStream s = File.Open(patch_filePath + filePath, FileMode.Open);
			BinaryReader br = new BinaryReader(s);
			byteData = br.ReadBytes((int)s.Length);
			br.Close();
			s.Close();
		}

        // Null here comes from DecryptFile, either for a missing file or after a decryption
        // exception.
        if (byteData == null)
        {
            Debug.LogError("Load fail assetbundle-file. : " + filePath);
            return null;
        }
        

		assetBundle = AssetBundle.LoadFromMemory( byteData );

        if (null != assetBundle)
        {
            o = assetBundle.mainAsset;
            // Unload(false) frees the bundle's own data but keeps the loaded mainAsset alive, so
            // the returned object stays usable.
            assetBundle.Unload(false);
            Debug.Log("AssetBundle " + patch_filePath + filePath);
        }
        else
        {
            Debug.LogError("Not found resource. : " + filePath);
        }
        return o;
    }
    
    public static void InitializeCryptoProvider()
    {
        // A second call keeps the existing provider. Key and IV both come from the ASCII bytes of
        // the same constant, and DES accepts only 8 bytes for each, so the setters throw on any
        // other length.
        if (null != cryptoProvider)
        {
            return;
        }

        cryptoProvider = new DESCryptoServiceProvider();

        cryptoProvider.Key = Encoding.ASCII.GetBytes(SECRET_KEY);
        cryptoProvider.IV = Encoding.ASCII.GetBytes(SECRET_KEY);
    }

    //************암호화 부분***********//
    public static void EncryptFile(string targetFilePath, string cryptoFilePath, SymmetricAlgorithm key)
    {
        if (!File.Exists(targetFilePath))
        {
            Debug.LogError("Not found file." + targetFilePath);
            return;
        }

        FileStream fs = File.Open(targetFilePath, FileMode.Open);
        BinaryReader br = new BinaryReader(fs);
        byte[] byData = br.ReadBytes((int)fs.Length);

        // FileMode.Create truncates any existing output. Closing the BinaryWriter first disposes
        // the CryptoStream, which writes the final padded block before fileStream is closed.
        FileStream fileStream = File.Open(cryptoFilePath, FileMode.Create, FileAccess.Write);
        CryptoStream cs = new CryptoStream(fileStream, key.CreateEncryptor(), CryptoStreamMode.Write);
        BinaryWriter bw = new BinaryWriter(cs);

        bw.Write(byData);
        bw.Close();
        cs.Close();
        fileStream.Close();
        br.Close();
        fs.Close();
    }

    public static byte[] DecryptFile(string cryptoFilePath, SymmetricAlgorithm key)
    {
        if (!File.Exists(cryptoFilePath))
        {
            Debug.LogError("Not found file." + cryptoFilePath);
            return null;
        }
		
		FileStream fsr = File.Open(cryptoFilePath, FileMode.Open, FileAccess.Read);
		BinaryReader brr = new BinaryReader(fsr);

		try
		{
			byte[] tempByte = new byte[16];
			// Because the candidate is five characters, IndexOf in "Unity" succeeds only when it
			// equals "Unity" exactly, as at the start of a plain Unity asset bundle. A file
			// shorter than five bytes, or bytes that decode to fewer than five UTF-8 characters,
			// makes Substring throw; the catch logs it and control falls through to decryption.
			tempByte = brr.ReadBytes(5);

			// 암호화 확인용도
			if (-1 != "Unity".IndexOf(System.Text.Encoding.UTF8.GetString(tempByte).Substring(0,5)))
			{
				brr.BaseStream.Seek(0, SeekOrigin.Begin);
				byte[] byteData = brr.ReadBytes((int)fsr.Length);
				brr.Close();
				fsr.Close();
				return byteData;
			}
		}
		catch (System.Exception e)
		{
			Debug.LogError("Error LoadFile] " + e.ToString());
		}
		finally
		{
			// Runs on every path, including after the early return, so it closes streams that may
			// already be closed.
			brr.Close();
			fsr.Close();
		}

		{
			FileStream fs = File.Open(cryptoFilePath, FileMode.Open);
			CryptoStream cs = new CryptoStream(fs, key.CreateDecryptor(), CryptoStreamMode.Read);
            BinaryReader br = new BinaryReader(cs);

            try
            {
                // Reads up to the ciphertext length; padding makes the plaintext shorter, and
                // ReadBytes just returns the bytes that are available. A wrong key or bad padding
                // throws here and yields null.
                return br.ReadBytes((int)fs.Length);              
            }
            catch (System.Exception e)
            {
                Debug.LogError("Error DecryptFile] " + e.ToString());

                return null;
            }
            finally
            {
				br.Close();
                cs.Close();
                fs.Close();
            }
		}
    }

	public static byte[] DecryptMemory(TextAsset targetObject, SymmetricAlgorithm key)
	{
        // Same detection and decryption as DecryptFile, applied to the TextAsset's bytes. A second
        // MemoryStream is built because the first is closed in finally.
        MemoryStream memoryStreamread = new MemoryStream(targetObject.bytes);
        BinaryReader br = new BinaryReader(memoryStreamread);

		try
		{
			byte[] tempByte = new byte[16];
			tempByte = br.ReadBytes(5);

			// 암호화 확인용도
			if (-1 != "Unity".IndexOf(System.Text.Encoding.UTF8.GetString(tempByte).Substring(0,5)))
			{
				br.BaseStream.Seek(0, SeekOrigin.Begin);
				byte[] byteData = br.ReadBytes((int)memoryStreamread.Length);
				br.Close();
                memoryStreamread.Close();
				return byteData;
			}
		}
		catch (System.Exception e)
		{
			Debug.LogError("Error LoadFile] " + e.ToString());
		}
		finally
		{
			br.Close();
            memoryStreamread.Close();
		}

		{
            MemoryStream memoryStreamEn = new MemoryStream(targetObject.bytes);
            CryptoStream cs = new CryptoStream(memoryStreamEn, key.CreateDecryptor(), CryptoStreamMode.Read);
            BinaryReader br_En = new BinaryReader(cs);

            try
            {
                return br_En.ReadBytes((int)memoryStreamEn.Length);
            }
            catch (System.Exception e)
            {
                Debug.LogError("Error DecryptFile] " + e.ToString());

                return null;
            }
            finally
            {
                br_En.Close();
                cs.Close();
                memoryStreamEn.Close();
            }
		}
	}
}
