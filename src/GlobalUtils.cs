using System;
using System.IO;
using System.Text;
using UnityEngine;
using System.Security.Cryptography;
using GameCore;
using UnityEngine.UI;

public class GlobalUtils
{
    private static decimal unitT = 1000000000000.0000000000000000000M;
    private static decimal unitQ = 1000000000000000.0000000000000000000M;

    /// <summary>
    /// 游戏版本 代码中不建议直接使用，而是使用处理好的网络版本号
    /// </summary>
    public static string gameVersion
    {
        get { return string.Format("{0}.{1}", Application.version, Application.buildGUID.GetHashCode().ToString("x")); }
    }

    /// <summary>
    /// 将字符串转成枚举类型
    /// </summary>
    /// <typeparam name="T">枚举类型</typeparam>
    /// <param name="modestr">需要转化的字符串</param>
    public static T StringToEnum<T>(string modestr, T defaultValue) where T : Enum
    {
        foreach (T element in Enum.GetValues(typeof(T)))
        {
            if (element.ToString() == modestr)
            {
                return element;
            }
        }
        return defaultValue;
    }

    public static bool SaveFile(string content,string destPath)
    {
        return SaveFile(System.Text.Encoding.UTF8.GetBytes(content), destPath);
    }

    public static bool SaveFile(byte[] bytes, string destPath)
    {
        if (bytes == null || string.IsNullOrEmpty(destPath))
        {
            return false;
        }

        bool result = true;
        int lastIndex = destPath.LastIndexOf(@"/");
        string directPath = lastIndex >= 0 ? destPath.Substring(0, lastIndex) : ".";
        if (!string.IsNullOrEmpty(directPath) && !Directory.Exists(directPath))
        {
            try
            {
                Directory.CreateDirectory(directPath);
            }
            catch (Exception)
            {
                result = false;
            }
        }

        if (Directory.Exists(directPath) && !File.Exists(destPath))
        {
            try
            {
                using (File.Create(destPath)) { }
            }
            catch (Exception)
            {
                result = false;
            }
        }

        if (File.Exists(destPath))
        {
            try
            {
                File.WriteAllBytes(destPath, bytes);
            }
            catch (IOException)
            {
                result = false;
            }
            catch (Exception)
            {
                result = false;
            }
        }

        if (!result)
        {
            MessageDialog.ShowSomethingWrong();
        }

        return result;
    }

    /// <summary>
    /// 加密算法AES
    /// </summary>
    /// <param name="array"></param>
    /// <returns></returns>
    public static byte[] AesEncrypt(byte[] array, string key)
    {
        if (array == null || array.Length == 0)
            return null;
        byte[] toEncryptArray = array;
        RijndaelManaged rDel = new RijndaelManaged();
        rDel.Key = System.Text.Encoding.UTF8.GetBytes(key);
        rDel.Mode = CipherMode.ECB;
        rDel.Padding = PaddingMode.PKCS7;
        ICryptoTransform cTransform = rDel.CreateEncryptor();
        return cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
    }

    public static byte[] AesDecrypt(byte[] array, string key)
    {
        if (array == null || array.Length == 0)
            return null;
        byte[] toEncryptArray = array;
        RijndaelManaged rDel = new RijndaelManaged();
        rDel.Key = System.Text.Encoding.UTF8.GetBytes(key);
        rDel.Mode = CipherMode.ECB;
        rDel.Padding = PaddingMode.PKCS7;
        ICryptoTransform cTransform = rDel.CreateDecryptor();
        return cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
    }

	public static string GetNumStringFloorInt(ulong coin_num)
	{
		decimal coinFloat = 0;
		string zimu = string.Empty;
		if (coin_num < 1000)
		{
			coinFloat = coin_num;
		}
		else if (coin_num >= 1000 && coin_num < 1000000)
		{
			coinFloat = (decimal)coin_num / 1000;
			zimu = "K";
		}
		else if (coin_num >= 1000000 && coin_num < 1000000000)
		{
			coinFloat = (decimal)coin_num / 1000000;
			zimu = "M";
		}
		else if (coin_num >= 1000000000 && coin_num < 1000000000000)
		{
			coinFloat = (decimal)coin_num / 1000000000;
			zimu = "B";
		}
		else if (coin_num >= 1000000000000 && coin_num < 1000000000000000)
		{
			coinFloat = (decimal)coin_num / unitT;
			zimu = "T";
		}
		else if (coin_num >= 1000000000000000)
		{
			coinFloat = (decimal)coin_num / unitQ;
			zimu = "Q";
		}

		decimal a = decimal.Truncate(coinFloat);
		return string.Format("{0:0}{1}", a, zimu);
	}
    /// <summary>
    /// 金额格式化 向下取整保留一位
    /// </summary>
    /// <param name="coin_num"></param>
    public static string GetNumString(ulong coin_num)
    {
        decimal coinFloat = 0;
        string zimu = string.Empty;
        if (coin_num < 1000)
        {
            coinFloat = coin_num;
        }
        else if (coin_num >= 1000 && coin_num < 1000000)
        {
            coinFloat = (decimal)coin_num / 1000;
            zimu = "K";
        }
        else if (coin_num >= 1000000 && coin_num < 1000000000)
        {
            coinFloat = (decimal)coin_num / 1000000;
            zimu = "M";
        }
        else if (coin_num >= 1000000000 && coin_num < 1000000000000)
        {
            coinFloat = (decimal)coin_num / 1000000000;
            zimu = "B";
        }
        else if (coin_num >= 1000000000000 && coin_num < 1000000000000000)
        {
            coinFloat = (decimal)coin_num / unitT;
            zimu = "T";
        }
        else if (coin_num >= 1000000000000000)
        {
            coinFloat = (decimal)coin_num / unitQ;
            zimu = "Q";
        }

        decimal a = decimal.Truncate(coinFloat * 10) / 10;
        return string.Format("{0:0.#}{1}", a, zimu);
    }

    static readonly string[] suffixes = { "B", "KB", "MB", "GB", "TB", "PB" };
    public static string GetSizeString(long bytes)
    {
        int counter = 0;
        decimal number = (decimal)bytes;
        while (decimal.Round(number / 1024) >= 1)
        {
            number = number / 1024;
            counter++;
        }
        return string.Format("{0:n1}{1}", number, suffixes[counter]);
    }

    public static RectTransform SetParent(Transform child, Transform parent)
    {
        RectTransform childTransform = child.transform.GetComponent<RectTransform> ();
        RectTransform parentTransform = parent.transform.GetComponent<RectTransform>();
        childTransform.SetParent(parentTransform);
        childTransform.localScale = Vector3.one;
        childTransform.anchoredPosition = Vector2.zero;
        return childTransform;
    }

    public static int TryParseInt(string data_string, int default_value=0)
    {
        int result = default_value;
        if (int.TryParse(data_string, out int v))
        {
            result = v;
        }

        return result;
    }

    public static ulong TryParseUlong(string data_string, ulong default_value=0)
    {
        ulong result = default_value;
        if (ulong.TryParse(data_string, out ulong v))
        {
            result = v;
        }

        return result;
    }

    public static DateTime TryParseDateTime(string data_string, DateTime default_value)
    {
        DateTime result = default_value;
        if (DateTime.TryParse(data_string, out DateTime v))
        {
            result = v;
        }

        return result;
    }

    public static void ChangeEditorGameView(ScreenType game_view_type)
    {
#if UNITY_EDITOR
        System.Reflection.Assembly assembly = typeof(UnityEditor.EditorWindow).Assembly;
        System.Type type = assembly.GetType("UnityEditor.GameView");
        UnityEditor.EditorWindow window =
                UnityEditor.EditorWindow.GetWindow(type);
        int selectedSizeIndex = 0;

        switch (game_view_type)
        {
            case ScreenType.IPhoneX:
                selectedSizeIndex = 5;
                UnityEditor.PlayerSettings.defaultScreenWidth = 1170;
                UnityEditor.PlayerSettings.defaultScreenHeight = 2532;
                break;
            case ScreenType.IPhone6:
                selectedSizeIndex = 3;
                UnityEditor.PlayerSettings.defaultScreenWidth = 1334;
                UnityEditor.PlayerSettings.defaultScreenHeight = 750;
                break;
            case ScreenType.IPhoneSE3:
                selectedSizeIndex = 4;
                UnityEditor.PlayerSettings.defaultScreenWidth = 2532;
                UnityEditor.PlayerSettings.defaultScreenHeight = 1170;
                break;
        }

        System.Reflection.MethodInfo selectedSizeIndexMethod = type.GetMethod("SizeSelectionCallback",
        System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        selectedSizeIndexMethod.Invoke(window, new object[] { selectedSizeIndex, null });
#endif
        return;
    }
}
