/*
 * Looks up version and size data by resource path in a dictionary set through SetInfo. SetInfo
 * must be called before any lookup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Game.UpdateSys;

namespace Zero.ZeroEngine.Base
{
	public class ResVersion
	{
		private Dictionary<string, GameResVerEntry> _localResVerDict;

		public void SetInfo(Dictionary<string, GameResVerEntry> resVerDict)
		{
			_localResVerDict = resVerDict;
		}

		public string GetResVersion(string resPath)
		{
			GameResVerEntry entry = null;
			if(_localResVerDict.TryGetValue(resPath, out entry))
			{
				// Missing paths give an empty string here and -1 from the integer getters below.
				return entry.version.ToString();
			}
			return "";
		}

		public int GetResByte(string resPath)
		{
			GameResVerEntry entry = null;
			if(_localResVerDict.TryGetValue(resPath, out entry))
			{
				return entry.byteSize;
			}
			return -1;
		}

		public int GetResVer(string resPath)
		{
			GameResVerEntry entry = null;
			if(_localResVerDict.TryGetValue(resPath, out entry))
			{
				return entry.svnVersion;
			}
			return -1;
		}

		public string GetMainAssetName(string resPath)
		{
			// Returns the text after the last ResManagerConfig.pathSlash. A path without one comes
			// back whole, and a trailing separator gives an empty string.
			int lastSlashIdx = resPath.LastIndexOf(ResManagerConfig.pathSlash);
			if(lastSlashIdx != -1)
			{
				XLogger.Assert(lastSlashIdx < resPath.Length);
				return resPath.Substring(lastSlashIdx + 1);
			}
			return resPath;
		}
	}
}
