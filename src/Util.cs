using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using Spine.Unity;

/// <summary>
/// Small helpers shared by the game: the cipher of the saved progress and its reading and writing,
/// enum parsing, a weighted random pick, depths and sprites of the views, the letterbox of the
/// cameras, and a message to every live object.
/// </summary>
public static class Util
{
    // AES key and IV of the saved progress (32 and 16 bytes of ASCII).
    private const string CIPHER_KEY = "SmRh7q2WkX9dLp4TzBn8VcY3GfJ6uA1e";
    private const string CIPHER_IV = "Qh5Ns2Lw8Rb3Zk6D";

    /// <summary>
    /// Text to Base64 text of its AES bytes under the game's key; Decrypt gives it back.
    /// </summary>
    public static string Encrypt(string text)
    {
        using (Aes aes = CreateAes())
        using (ICryptoTransform encryptor = aes.CreateEncryptor())
        {
            byte[] plain = Encoding.UTF8.GetBytes(text);
            byte[] cipher = encryptor.TransformFinalBlock(plain, 0, plain.Length);
            return System.Convert.ToBase64String(cipher);
        }
    }

    /// <summary>
    /// Gives back the text that Encrypt made; text it did not make (not Base64, wrong length or
    /// padding, empty) gives an empty string, so a caller's parse falls back to its default.
    /// </summary>
    public static string Decrypt(string text)
    {
        try
        {
            byte[] cipher = System.Convert.FromBase64String(text);
            using (Aes aes = CreateAes())
            using (ICryptoTransform decryptor = aes.CreateDecryptor())
            {
                byte[] plain = decryptor.TransformFinalBlock(cipher, 0, cipher.Length);
                return Encoding.UTF8.GetString(plain);
            }
        }
        catch (System.FormatException)
        {
            return string.Empty;
        }
        catch (CryptographicException)
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// The progress saved under that PlayerPrefs key, as MiniJSON parses its decrypted text; null
    /// when nothing, or nothing readable, is saved there. WriteSave makes it.
    /// </summary>
    public static object ReadSave(string key)
    {
        string save_json = PlayerPrefs.GetString(key, string.Empty);
        return 0 < save_json.Length ? MiniJSON.Json.Deserialize(Decrypt(save_json)) : null;
    }

    /// <summary>
    /// Saves the data under that PlayerPrefs key as encrypted JSON.
    /// </summary>
    public static void WriteSave(string key, object data)
    {
        PlayerPrefs.SetString(key, Encrypt(MiniJSON.Json.Serialize(data)));
    }

    private static Aes CreateAes()
    {
        Aes aes = Aes.Create();
        aes.Key = Encoding.ASCII.GetBytes(CIPHER_KEY);
        aes.IV = Encoding.ASCII.GetBytes(CIPHER_IV);
        aes.Mode = CipherMode.CBC;
        aes.Padding = PaddingMode.PKCS7;
        return aes;
    }

    /// <summary>
    /// The enum member of that name.
    /// </summary>
    public static T Parse<T>(string name) where T : struct
    {
        return (T)System.Enum.Parse(typeof(T), name);
    }

    /// <summary>
    /// A weighted pick: index i comes out in proportion to rates[i], so a rate twice another is
    /// drawn twice as often. Uses UnityEngine.Random, so a seeded run repeats.
    /// </summary>
    public static int Random(float[] rates)
    {
        float total = 0f;
        for (int i = 0; i < rates.Length; i++)
        {
            total += rates[i];
        }

        float rand = UnityEngine.Random.Range(0f, total);
        for (int i = 0; i < rates.Length; i++)
        {
            if (rand < rates[i])
            {
                return i;
            }
            rand -= rates[i];
        }
        return rates.Length - 1;
    }

    /// <summary>
    /// Draws the skeleton at that depth among the NGUI widgets: its renderer's sorting order.
    /// A missing skeleton is left alone.
    /// </summary>
    public static void SetSpineDepth(SkeletonAnimation spine, int depth)
    {
        if (spine)
        {
            MeshRenderer meshRenderer = spine.GetComponent<MeshRenderer>();
            if (meshRenderer)
            {
                meshRenderer.sortingOrder = depth;
            }
        }
    }

    /// <summary>
    /// Shows the sprite of that name from the sprite's atlas at its own size.
    /// </summary>
    public static void SetUISpriteFileName(UISprite sprite, string fileName)
    {
        sprite.spriteName = fileName;
        sprite.MakePixelPerfect();
    }

    /// <summary>
    /// Draws the camera into that part of the screen (viewport rect), the letterbox of UIManager.
    /// </summary>
    public static void SetScissorRect(Camera cam, Rect r)
    {
        cam.rect = r;
    }

    /// <summary>
    /// The icon sprite of a reward type that has no row of its own (gold, diamonds, tickets,
    /// packages): "icon_" and the type's name in lower case.
    /// </summary>
    public static string GetRewardTypeIconFileName(RewardType type)
    {
        return string.Format("icon_{0}", type.ToString().ToLower());
    }

    /// <summary>
    /// Sends the message to every live object, as the views listening for a change expect.
    /// </summary>
    public static void SendMessageToAll(string message)
    {
        foreach (GameObject go in Object.FindObjectsOfType<GameObject>())
        {
            go.SendMessage(message, SendMessageOptions.DontRequireReceiver);
        }
    }
}
