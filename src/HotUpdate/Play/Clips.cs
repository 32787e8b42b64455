/*
 * Caches, per unit asset id, a map from animation clip name to ClipInfo taken from a
 * RuntimeAnimatorController. Set fills or extends the entry and returns it, GetClipInfo only reads
 * it, and Clear drops everything; units whose asset id is not positive are never cached.
 */
using System.Collections.Generic;
using UnityEngine;

namespace HotUpdate.Play
{
	/// <summary>
	/// 单位动画动作剪辑数据（key-AssetId  value-动作名字+动作信息）
	/// </summary>
	public static class Clips
	{
		private static readonly Dictionary<int, Dictionary<string, ClipInfo>> clips =
			new Dictionary<int, Dictionary<string, ClipInfo>>();

		public static void Clear()
		{
			clips.Clear();
		}

		public static Dictionary<string, ClipInfo> GetClipInfo(UnitBase unit)
		{
			int assetId = CommonUtil.GetAssetId(unit);
			if (assetId <= 0)
			{
				return null;
			}

			Dictionary<string, ClipInfo> temp = null;
			clips.TryGetValue(assetId, out temp);
			return temp;
		}

		public static Dictionary<string, ClipInfo> Set(UnitBase unit, RuntimeAnimatorController controller)
		{
			int assetId = CommonUtil.GetAssetId(unit);
			if (assetId <= 0)
			{
				return null;
			}

			Dictionary<string, ClipInfo> temp;
			clips.TryGetValue(assetId, out temp);
			// Rescans only when there is no entry or it holds fewer clips than the controller,
			// adding just the missing names; for example 3 cached clips and 5 in the controller
			// adds the 2 new ones.
			if (temp == null || temp.Count < controller.animationClips.Length)
			{
				if (temp == null)
				{
					temp = new Dictionary<string, ClipInfo>();
					clips.Add(assetId, temp);
				}

				var clipList = controller.animationClips;
				foreach (var clip in clipList)
				{
					if (!temp.ContainsKey(clip.name))
					{
						temp.Add(clip.name, new ClipInfo(clip.length, clip.isLooping, clip.name));
					}
				}
			}

			return temp;
		}
	}
}
