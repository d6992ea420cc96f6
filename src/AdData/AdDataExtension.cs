/*
 * Holds serializable ad settings for Unity: per-network banner and interstitial entries that are
 * edited in the inspector and stored in ScriptableObject assets. Each class keeps private
 * serialized fields and exposes read-only properties. These turn the shared AdDataExtension enums
 * (BannerPoint, BannerSize, SwitchType) into values a network SDK takes, such as Nend Gravity
 * arrays or Zucks PositionY and AdSizeType. Most availability checks read only the Android code
 * and are forced true when the test switch is ON. ZucksData can also clear every stored ad code
 * from the editor.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using ScrollCodeLib.Asset;
using Malee;

using UnityEngine;
using NendUnityPlugin.AD;
using NendUnityPlugin.Common;

namespace AdData
{
	[Serializable]
	public class NendBannerData
	{
		[SerializeField]
		private string 							calltag;
		[SerializeField]
		private NendCodeData					and;
		[SerializeField]
		private NendCodeData					ios;
		[SerializeField]
		private AdDataExtension.BannerPoint		point;
		[SerializeField]
		private NendAdBanner_Custom.BannerSize	bannersize;
		/// <summary>
		/// Besides IsTestMode, setting this to ON forces IsAvailability to true.
		/// </summary>
		[SerializeField]
		private AdDataExtension.SwitchType		testmode;
		[SerializeField]
		private NendDataOption					option;

		public string CallTag			{ get { return this.calltag; } }
		public NendCodeData Android		{ get { return this.and; } }
		public NendCodeData iOS	{ get { return this.ios; } }

		/// <summary>
		/// Builds a new array on each read. TOP_CENTER gives TOP, CENTER_VERTICAL and
		/// CENTER_HORIZONTAL. MIDDLE_CENTER gives only the two centre flags. BOTTOM_CENTER gives
		/// BOTTOM plus both centre flags. Any other BannerPoint gives an empty array.
		/// </summary>
		public Gravity[] Point
		{
			get
			{
				List<Gravity> data = new List<Gravity>();
				if(this.point == AdDataExtension.BannerPoint.TOP_CENTER){
					data.Add( Gravity.TOP );
					data.Add( Gravity.CENTER_VERTICAL );
					data.Add( Gravity.CENTER_HORIZONTAL );
				}else if(this.point == AdDataExtension.BannerPoint.MIDDLE_CENTER){
					data.Add( Gravity.CENTER_VERTICAL );
					data.Add( Gravity.CENTER_HORIZONTAL );
				}else if(this.point == AdDataExtension.BannerPoint.BOTTOM_CENTER){
					data.Add( Gravity.BOTTOM );
					data.Add( Gravity.CENTER_VERTICAL );
					data.Add( Gravity.CENTER_HORIZONTAL );
				}
				return data.ToArray();
			}
		}

		public NendAdBanner_Custom.BannerSize BannerSize	{ get { return this.bannersize; } }
		public bool IsTestMode					{ get { return this.testmode == AdDataExtension.SwitchType.ON; } }
		public NendDataOption Option			{ get { return this.option; } }

		/// <summary>
		/// Only the Android code decides this; the iOS field is never consulted. Test mode ON
		/// returns true even when the Android code is unusable.
		/// </summary>
		public bool IsAvailability
		{
			get
			{
				bool data = this.and.IsAvailability;
				if(this.IsTestMode){ data = true; }
				return data;
			}
		}
	}

	[Serializable]
	public class NendInsteData
	{
		[SerializeField, HideInInspector]
		private bool					isfoldout;
		[SerializeField]
		private NendCodeData			and;
		[SerializeField]
		private NendCodeData			ios;
		[SerializeField]
		private AdDataExtension.BannerPoint	point;
		[SerializeField]
		private AdDataExtension.SwitchType	testmode;

		/// <summary>
		/// Both the key and the spot id come from the Android entry only.
		/// </summary>
		public string ApiKey
		{
			get
			{
				return and.ApiKey;
			}
		}

		/// <summary>
		/// The integer spot id formatted as text; for example, 12345 becomes "12345".
		/// </summary>
		public string SpotID		{ get { return this.SpotIDtoInt.ToString(); } }
		public int SpotIDtoInt
		{
			get
			{
				return and.SpotID;
			}
		}

		public bool IsTestMode		{ get { return this.testmode == AdDataExtension.SwitchType.ON; } }

		public bool IsAvailability
		{
			get
			{
				// Unlike the other availability checks, the test switch has no effect here. It
				// needs a non-empty key and a spot id above zero, so a spot id of 0 gives false.
				return !string.IsNullOrEmpty(this.ApiKey) && this.SpotIDtoInt > 0;
			}
		}
	}
	
	
	[CreateAssetMenu(menuName = "ScriptableObject/AssetCreate/WebViewData", fileName = "WebViewDataTable", order = 110)]
	public class WebViewData : ScriptableObject
	{
		[Serializable]
		public class BannerList : ReorderableArray<BannerData> {}

		[Serializable]
		public class BannerData
		{	
			[SerializeField]
			private string							calltag;
			[SerializeField]
			private AdDataExtension.BannerPoint			point;
			[SerializeField]
			private AdDataExtension.BannerSize			size;
			[SerializeField]
			private WebViewData.BannerType			type;

			public string CallTag					{ get { return this.calltag; } }
			public AdDataExtension.BannerPoint Point			{ get { return this.point; } }
			public AdDataExtension.BannerSize Size			{ get { return this.size; } }
			/// <summary>
			/// Maps the enum to its lowercase name; for example, Other10 gives "other10". A value
			/// outside the listed cases gives an empty string.
			/// </summary>
			public string Type
			{
				get
				{
					string data = string.Empty;
					if(this.type == BannerType.Normal)		{ data = "normal"; }
					else if(this.type == BannerType.UpScreen)	{ data = "upscreen"; }
					else if(this.type == BannerType.Other1)	{ data = "other1"; }
					else if(this.type == BannerType.Other2)	{ data = "other2"; }
					else if(this.type == BannerType.Other3)	{ data = "other3"; }
					else if(this.type == BannerType.Other4)	{ data = "other4"; }
					else if(this.type == BannerType.Other5)	{ data = "other5"; }
					else if(this.type == BannerType.Other6)	{ data = "other6"; }
					else if(this.type == BannerType.Other7)	{ data = "other7"; }
					else if(this.type == BannerType.Other8)	{ data = "other8"; }
					else if(this.type == BannerType.Other9)	{ data = "other9"; }
					else if(this.type == BannerType.Other10)	{ data = "other10"; }
					return data;
				}
			}
		}

		/// <summary>
		/// Members are numbered in order from 0: Normal is 0, UpScreen is 1, Other1 is 2, and so on
		/// up to Other10 at 11. Unity stores the number, so inserting or reordering members changes
		/// what saved assets mean.
		/// </summary>
		public enum BannerType : int
		{
			Normal = 0,

			UpScreen,
			Other1,
			Other2,
			Other3,
			Other4,
			Other5,
			Other6,
			Other7,
			Other8,
			Other9,
			Other10,
		}
		
		/// <summary>
		/// Holds one reorderable list per placement group. The same four groups appear in
		/// ZucksData.
		/// </summary>
		[SerializeField, Reorderable]
		private BannerList topbanners;
		[SerializeField, Reorderable]
		private BannerList bottombanners;
		[SerializeField, Reorderable]
		private BannerList up_bottombanners;
		[SerializeField, Reorderable]
		private BannerList rectangles;


		public	BannerList		TopBanners			{ get { return this.topbanners; } }
		public	BannerList		BottomBanners		{ get { return this.bottombanners; } }
		public	BannerList		UpBottomBanners		{ get { return this.up_bottombanners; } }
		public	BannerList		Rectangles			{ get { return this.rectangles; } }
	}
	
	
	[CreateAssetMenu(menuName = "ScriptableObject/AssetCreate/ZucksData", fileName = "ZucksDataTable", order = 110)]
	public class ZucksData : ScriptableObject, AdDataExtension.IAdData
	{
		[Serializable]
		public class IDData
		{
			[SerializeField]
			private string and;
			[SerializeField]
			private string ios;
			
			public string ID
			{
				get
				{
					// Only the Android string is used. If it fails the IsMatch check, the ID
					// becomes empty. The check runs before whitespace removal, so a passing value
					// still has its spaces, tabs and newlines stripped.
					string data = this.and;
					if(!data.IsMatch("_[0-9a-zA-Z]+")){ data = string.Empty; }
					return data.Replace(" ", string.Empty).Replace("\t", string.Empty).Replace("\n", string.Empty);
				}
			}
			/// <summary>
			/// True whenever the cleaned ID is non-empty.
			/// </summary>
			public bool		IsAvailability	{ get { return !string.IsNullOrEmpty(this.ID); } }
			
			public void AdCodeAllDelete()
			{
				this.and = this.ios = string.Empty;
			}
		}
		
		[Serializable]
		public class BannerData
		{
			[SerializeField]
			private string						calltag;
			[SerializeField]
			private IDData						frameid;
			[SerializeField]
			private AdDataExtension.BannerPoint			point;
			[SerializeField]
			private AdDataExtension.BannerSize			size;
			[SerializeField]
			private AdDataExtension.SwitchType			testmode;

			
			public string					CallTag		{ get { return this.calltag; } }
			public string					ID			{ get { return this.frameid.ID; } }
			/// <summary>
			/// MIDDLE_CENTER maps to MIDDLE and BOTTOM_CENTER maps to BOTTOM. TOP_CENTER and any
			/// other value fall through to TOP.
			/// </summary>
			public ZucksAdNetwork.PositionY	Point
			{
				get
				{
					ZucksAdNetwork.PositionY data = ZucksAdNetwork.PositionY.TOP;
					if(this.point == AdDataExtension.BannerPoint.MIDDLE_CENTER)	{ data = ZucksAdNetwork.PositionY.MIDDLE;	}
					else if(this.point == AdDataExtension.BannerPoint.BOTTOM_CENTER)	{ data = ZucksAdNetwork.PositionY.BOTTOM;	}
					return data;
				}
			}
			/// <summary>
			/// SIZE_320x100 maps to DOUBLE_BANNER and SIZE_300x250 maps to RECTANGLE_BANNER. Every
			/// other size falls back to BANNER.
			/// </summary>
			public ZucksAdNetwork.AdSizeType	Size
			{
				get
				{
					ZucksAdNetwork.AdSizeType data = ZucksAdNetwork.AdSizeType.BANNER;
					if(this.size == AdDataExtension.BannerSize.SIZE_320x100){ data = ZucksAdNetwork.AdSizeType.DOUBLE_BANNER;		}
					else if(this.size == AdDataExtension.BannerSize.SIZE_300x250){ data = ZucksAdNetwork.AdSizeType.RECTANGLE_BANNER;	}
					return data;
				}
			}
			/// <summary>
			/// The frame id's availability is overridden to true while test mode is ON.
			/// </summary>
			public bool						IsAvailability
			{
				get
				{
					bool data = this.frameid.IsAvailability;
					if(this.IsTestMode){ data = true; }
					return data;
				}
			}
			public bool						IsTestMode	{ get { return this.testmode == AdDataExtension.SwitchType.ON; } }

			public void AdCodeAllDelete()	{ this.frameid.AdCodeAllDelete(); }
		}
		
		[Serializable]
		public class BannerList : ReorderableArray<BannerData> {}
		
		[Serializable]
		public class InsteData
		{
			[SerializeField, HideInInspector]
			private bool				isfoldout;
			[SerializeField]
			private IDData				frameid;
			[SerializeField]
			private AdDataExtension.SwitchType	testmode;
			
			
			public string	ID				{ get { return this.frameid.ID; } }
			/// <summary>
			/// Follows the same rule as banners: a valid frame id, or test mode ON.
			/// </summary>
			public bool		IsAvailability	{ get { bool data = this.frameid.IsAvailability;	if(this.IsTestMode){ data = true; }	return data; } }
			public bool		IsTestMode		{ get { return this.testmode == AdDataExtension.SwitchType.ON; } }

			public void		AdCodeAllDelete()	{ this.frameid.AdCodeAllDelete(); }
		}
		
		
		[SerializeField, Reorderable]
		private BannerList topbanners;
		[SerializeField, Reorderable]
		private BannerList bottombanners;
		[SerializeField, Reorderable]
		private BannerList up_bottombanners;
		[SerializeField, Reorderable]
		private BannerList rectangles;
		[SerializeField]
		private InsteData inste;

		
		public	BannerList		TopBanners			{ get { return this.topbanners; } }
		public	BannerList		BottomBanners		{ get { return this.bottombanners; } }
		public	BannerList		UpBottomBanners		{ get { return this.up_bottombanners; } }
		public	BannerList		Rectangles			{ get { return this.rectangles; } }
		public	InsteData		Inste				{ get { return this.inste; } }
		
		/// <summary>
		/// Visits the four banner lists in a fixed order and then the interstitial entry, emptying
		/// both platform codes of each. Call tags, placement, size and test switches are kept, so
		/// entries with test mode ON still report available afterwards.
		/// </summary>
		public void Editor_AdCodeAllDelete()
		{
			foreach(BannerList list in new BannerList[]{ this.topbanners, this.bottombanners, this.up_bottombanners, this.rectangles })
			{
				foreach(BannerData banner in list){ banner.AdCodeAllDelete(); }
			}
			this.inste.AdCodeAllDelete();
		}
	}
}
