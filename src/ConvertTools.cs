/*
 * Static helpers that format durations and numbers for display, convert world positions into UI
 * space and encrypt or decrypt strings with DES. They also compute a screen-dependent rotation
 * correction and toggle a full-screen blur renderer feature. The methods share no state apart from
 * the constants below. ConvertTime2(TimeSpan) delegates to the four-integer overload, and
 * GetDateTimeSunDay reuses GetDateTimeYMD.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using cfg;
using GameCore;
using UniRx;
using UnityEngine;
using zzwater;

public class ConvertTools
{
	private const string RTMKey = "CHANGEME";
	/// <summary>
	/// Angle in radians, fed to Mathf.Tan in CalculateActualRotationAngle.
	/// </summary>
	private const float defaultRotation = 0.5235988f;
	/// <summary>
	/// Bounds for the width-to-height ratio used there: wider screens behave as 1, and narrower
	/// ones as 0.45.
	/// </summary>
	private const float minAspectRatio = 0.45f;
	private const float maxAspectRatio = 1f;

	public static string ConvertTime(int time)
	{
		// Days fold into hours and seconds are dropped: 3725 gives h=1, m=2, so "01H 02M", and
		// 90000 gives "25H 00M".
		var h = time / 3600;
		var m = (time % 3600) / 60;
		return $"{h:D2}H {m:D2}M";
	}

	public static string ConvertTime2(int d, int h, int m, int s)
	{
		string str = "";
		// Shows at most two non-zero units, largest first: (1,2,3,4) returns "1d 2h ", (1,0,3,4)
		// returns "1d 3m " and (0,0,5,7) returns "5m 7s ". All zeros give an empty string.
		int valueNum = 0;
		int valueTotalNum = 2;
		if (d > 0)
		{
			valueNum++;
			str = $"{d}d ";
		}
		
		if (h > 0)
		{
			valueNum++;
			str += $"{h}h ";
		}

		if (valueNum >= valueTotalNum)
		{
			return str;
		}
		
		if (m > 0)
		{
			valueNum++;
			str += $"{m}m ";
		}
		
		if (valueNum >= valueTotalNum)
		{
			return str;
		}

		if (s > 0)
		{
			str += $"{s}s ";
		}
		return str;
	}

	public static string ConvertTime2(TimeSpan timer)
	{
		return ConvertTime2(timer.Days, timer.Hours, timer.Minutes, timer.Seconds);
	}

	public static string ConvertTime3(TimeSpan timer)
	{
		// Only the largest non-zero unit is shown, so 1 day 5 hours reads "1d ".
		if (timer.Days > 0)
		{
			return $"{timer.Days}d ";
		}
		if (timer.Hours > 0)
		{
			return $"{timer.Hours}h ";
		}
		if (timer.Minutes > 0)
		{
			return $"{timer.Minutes}m ";
		}
		
		if (timer.Seconds > 0)
		{
			return $"{timer.Seconds}s ";
		}
		return $"0s ";
	}

	public static string ConvertTime(TimeSpan timer)
	{
		// The hh specifier shows only the hours component, so a span of a day or more loses its
		// days.
		return timer.ToString(@"hh\:mm\:ss");
	}

	public static DateTime GetDateTimeYMD(DateTime date)
	{
		return new DateTime(date.Year, date.Month, date.Day);
	}

	public static DateTime GetDateTimeSunDay(DateTime date)
	{
		// DayOfWeek numbers Sunday as 0. Remapping it to 7 makes 7 - day the days left until
		// Sunday: Wednesday (3) adds 4 days and Sunday itself adds 0. The result is cut to
		// midnight.
		var day = (int)date.DayOfWeek;
		day = day == 0 ? 7 : day;
		var today = 7 - day;
		return GetDateTimeYMD(date.AddDays(Mathf.Abs(today)));
	}

	public static string GetNumberString(ulong num)
	{
		string text;
		if (num < 10000) // 小于1万，直接显示
		{
			text = num.ToString("#,##0");
		}
		else if (num < 1000000) // 1万到100万，显示K
		{
			// The float division keeps one optional decimal, so 12345 becomes "12.3K" and 2500000
			// becomes "2.5M".
			text = ((float)num / 1000).ToString("#,##0.#") + "K";
		}
		else if (num < 1000000000) // 100万到10亿，显示M
		{
			text = ((float)num / 1000000).ToString("#,##0.#") + "M";
		}
		else // 大于10亿，显示G
		{
			text = ((float)num / 1000000000).ToString("#,##0.#") + "G";
		}

		return text;
	}

	public static string GetNumberString(int num)
	{
		string text;
		// Negative values fall into this first branch, so they are never abbreviated.
		if (num < 10000) // 小于1万，直接显示
		{
			text = num.ToString("#,##0");

		}
		else if (num < 1000000) // 1万到100万，显示K
		{
			text = ((float)num / 1000).ToString("#,##0.#") + "K";

		}
		else // 大于100万，显示M
		{
			text = ((float)num / 1000000).ToString("#,##0.#") + "M";
		}

		return text;
	}

	public static string GetNumberString3(float num)
	{
		string numStr = "";
		
		// num is treated as the fraction kept, and the string shows the percentage removed: 0.8
		// gives "20%". Above 1, an error is logged and only "%" is returned.
		if (num <= 1)
		{
			numStr = ((1 - num) * 100).ToString("F0");
		}
		else
		{
			Debug.LogError("[ConverTools::GetNumberString3] Discount Exceeds 1");
		}
		
		return numStr + "%";
	}

	public static string GetNumberStringRetain(double num)
	{
		string numStr = "";
		
		// Values under 0.1 keep two decimals so they do not show as 0.0: 0.05 gives "0.05", while
		// 1.24 gives "1.2".
		if (num < 0.1)
		{
			numStr = num.ToString("F2");
		}
		else
		{
			numStr = num.ToString("F1");
		}
		
		return numStr;
	}

	public static string GetNumberString2(ulong num)
	{
		return num.ToString("#,##0");
	}

	public static string GetNumberString2(long num)
	{
		return num.ToString("#,##0");
	}

	public static string GetNumberString2(int num)
	{
		return num.ToString("#,##0");
	}

	public static Vector3 WorldToScreenPoint(Vector3 pos, bool local = true)
	{
		// Scales the pixel position from screen size to the UI root's size, then moves the origin
		// to its centre. On a 2160-wide screen with a 1080-wide root, pixel x 1080 becomes 540 and
		// then 0. The z depth is kept.
		var temp1 = Camera.main.WorldToScreenPoint(pos);
		var size = UIManager.Instance.RectTrans.sizeDelta;
		var w = size.x;
		var h = size.y;
		float rateW = w / Screen.width;
		float rateH = h / Screen.height;
		temp1.x *= rateW;
		temp1.y *= rateH;
		temp1.x -= w * 0.5f;
		temp1.y -= h * 0.5f;

		if (local)
		{
			return temp1;
		}

		// With local set to false, the centred point is turned into world space through the UI
		// root's transform.
		return UIManager.Instance.RectTrans.transform.TransformPoint(temp1);
	}

	public static Vector2 WorldToUiLocalPosition(Vector3 worldPosition, RectTransform uiRectTransform = null)
	{
		// Returns the screen-space pixel position of the world point as seen by the main camera.
		return RectTransformUtility.WorldToScreenPoint(Camera.main, worldPosition);
	}

	public static string Encrypt(string text, string key)
	{
		var DES = new DESCryptoServiceProvider();
		// DES accepts only an 8-byte key and IV, so key must encode to exactly 8 ASCII bytes or
		// the setter throws. The same bytes serve as both key and IV, and the output is Base64.
		DES.Key = Encoding.ASCII.GetBytes(key);
		DES.IV = Encoding.ASCII.GetBytes(key);
		ICryptoTransform desEncrypt = DES.CreateEncryptor(DES.Key, DES.IV);
		var buffer = Encoding.UTF8.GetBytes(text);
		return Convert.ToBase64String(desEncrypt.TransformFinalBlock(buffer, 0, buffer.Length));
	}

	public static string Decrypt(string text)
	{
		var DES = new DESCryptoServiceProvider();
		// Reverses Encrypt only for text produced with RTMKey as the key. Input that is not valid
		// Base64 throws FormatException.
		DES.Key = Encoding.ASCII.GetBytes(RTMKey);
		DES.IV = Encoding.ASCII.GetBytes(RTMKey);
		ICryptoTransform desDecrypt = DES.CreateDecryptor(DES.Key, DES.IV);
		byte[] buffer = Convert.FromBase64String(text);
		byte[] tmp = desDecrypt.TransformFinalBlock(buffer, 0, buffer.Length);
		return Encoding.UTF8.GetString(tmp);
	}

	// 计算实际矫正角度
	public static float CalculateActualRotationAngle(float configuredRotationAngle)
	{
		float fixedRot =  defaultRotation;
		float chosenRot = configuredRotationAngle * Mathf.Deg2Rad;
		// The aspect ratio scales the tangent of the fixed angle, so narrower screens subtract a
		// smaller angle. At aspect 1 the result is configuredRotationAngle minus defaultRotation
		// in degrees, never below 0.
		float aspectRatio = (float)Screen.width / Screen.height;
		aspectRatio = Mathf.Clamp((float)aspectRatio, minAspectRatio, maxAspectRatio);
		float correctRot = Mathf.Max(0,chosenRot - Mathf.Atan(Mathf.Tan(fixedRot) * aspectRatio));
		return correctRot * Mathf.Rad2Deg;
	}
	
	public static string ConvertActiveTime(System.TimeSpan t)
	{
		// A span of a day or more returns an empty string; otherwise only the largest non-zero
		// unit shows, as in "3h".
		if (t.Days > 0)
		{
			return "";
		}
		else if (t.Hours > 0)
		{
			return string.Format("{0}h", t.Hours);
		}
		else if (t.Minutes > 0)
		{
			return string.Format("{0}m", t.Minutes);
		}
		else if (t.Seconds > 0)
		{
			return string.Format("{0}s", t.Seconds);
		}
		
		return "0s";
	}

	public static void SetFSBlur(bool isActive, float depth=6f)
	{
		var feature = URPHelper.FindAndCacheRendererFeature("FSBlur");
		if (feature == null)
		{
			Debug.LogError("Feature FSWave not found");
			return;
		}
	
		// The feature is toggled first, and the depth threshold is written to its pass material
		// only when enabling.
		feature.SetActive(isActive);
		if (isActive)
		{
			Material mat = (feature as FullScreenPassRendererFeature).passMaterial;

			if (mat != null)
			{
				mat.SetFloat("_DepthThreshold", depth);
			}
		}
	}
}
