using UnityEngine;
using System;

/// <summary>
/// <para>Androidのネイティブとやりとりする広告プラグイン制御クラス</para>
/// </summary>
public class GoodAdPlugin : MonoBehaviour
{
	/// <summary>
	/// Raised by PlayGoodAdMovie, EndedGoodAdMovie and ReturnNoAd.
	/// </summary>
	public event Action     OnMoviePlay								= null;

	public event Action     OnMovieEnd								= null;
	
	public event Action     OnMovieFaild							= null;

	/// <summary>
	/// <para>プラグインを初期化</para>
	/// <para>アプリケーション起動時に一度だけ呼ぶ</para>
	/// </summary>
	public void Init()
	{
		this.NativeInit();
	}

	/// <summary>
	/// <para>GoodAdViewを表示</para>
	/// </summary>
	public void Show()
	{
		this.NativeGoodAdShow();
	}

	/// <summary>
	/// <para>GoodAdViewを破棄</para>
	/// </summary>
	public void Destroy()
	{
		this.NativeDestroy();
	}
	
	/// <summary>
	/// Public so it can be called by name from the native side; it only forwards to subscribers.
	/// </summary>
	public void PlayGoodAdMovie()
	{
		if(this.OnMoviePlay != null){ this.OnMoviePlay(); }
	}
	
	public void EndedGoodAdMovie()
	{
		if(this.OnMovieEnd != null){ this.OnMovieEnd(); }
	}
	
	/// <summary>
	/// Called from the native side when there is no ad: raises OnMovieFaild.
	/// </summary>
	public void ReturnNoAd()
	{
		AdExtension.AdDebug.Log("Close");
		if(this.OnMovieFaild != null){ this.OnMovieFaild(); }
	}

	/// <summary>
	/// <para>閉じたタイミングを取得</para>
	/// </summary>
	public void CloseReceiver()
	{
		AdExtension.AdDebug.Log("Close");
	}

	
	private void NativeInit()
	{
	}

	private void NativeGoodAdShow()
	{
		// The Java class handle is disposed right after the call, so each Show creates a new one.
		using(AndroidJavaClass javaClass = new AndroidJavaClass("com.example.quavimex.samplelib.goodADSamplePlugin"))
		{
			javaClass.CallStatic("showGoodAdFullScreen");
		}
	}
	
	private void NativeDestroy()
	{
	}
}
