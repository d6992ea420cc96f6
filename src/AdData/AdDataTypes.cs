using System;
using UnityEngine;

namespace AdData
{
	/// <summary>
	/// Shared ad settings: where a banner sits, its size and on/off switches.
	/// </summary>
	public static class AdDataExtension
	{
		public enum BannerPoint		{ TOP_CENTER, MIDDLE_CENTER, BOTTOM_CENTER }
		public enum BannerSize		{ SIZE_320x50, SIZE_320x100, SIZE_300x250 }
		public enum SwitchType		{ OFF, ON }

		/// <summary>
		/// An asset holding one ad network's codes.
		/// </summary>
		public interface IAdData
		{
			void Editor_AdCodeAllDelete();
		}
	}

	/// <summary>
	/// One platform's Nend code: there is a code when it has a key and a spot above zero.
	/// </summary>
	[Serializable]
	public class NendCodeData
	{
		[SerializeField]
		private string		apikey;
		[SerializeField]
		private int			spotid;

		public string ApiKey			{ get { return this.apikey; } }
		public int SpotID				{ get { return this.spotid; } }
		public bool IsAvailability		{ get { return !string.IsNullOrEmpty(this.apikey) && this.spotid > 0; } }
	}

	/// <summary>
	/// Extra settings of a Nend banner.
	/// </summary>
	[Serializable]
	public class NendDataOption
	{
	}
}
