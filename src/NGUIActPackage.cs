/*
 * Shows a web page in a WebViewObject laid over the on-screen area of an NGUI sprite. Awake reads
 * a display rate and an installed-package name from PlayerPrefs, then adds the install checker and
 * the web view. EnableDisplay decides whether the page may appear; on success it sizes the view
 * and loads the page, which sets isinit. Display and Close then toggle the frame and web view
 * together through ViewStat, and do nothing but log while isinit is false.
 */
using UnityEngine;

public class NGUIActPackage : MonoBehaviour
{
    public delegate void UniWebComplete(bool success);

    [SerializeField]
    private GameObject frame;
    [SerializeField]
    private UIBasicSprite sprite;



    private bool view_stat;
    private bool autoshow = false;

    private int rate;

    private string installed;

    private InstallCheckPlugin ic;
    private WebViewObject webviewobj;
    private UniWebView uniwebview;

    public UniWebComplete OnUniWebComplete;

    private string errmessage;

    private Collider2D spritecoll2d;

    private bool isinit;

    private UniWebViewEdgeInsets insets;

    /// <summary>
    /// The getter reads only the frame; the setter also drives web view visibility so the two stay
    /// in step.
    /// </summary>
    public bool ViewStat
    {
        get { return frame.activeSelf; }
        set
        {
            frame.SetActive(value);
            if (webviewobj != null)
                webviewobj.SetVisibility(value);
        }
    }

    private void Awake()
    {
        errmessage = string.Empty;
        if (frame.activeSelf)
            frame.SetActive(false);
        // rate defaults to 10 when nothing is stored.
        rate = PlayerPrefs.GetInt("actadrate", 10);
        installed = PlayerPrefs.GetString("actadpackage", string.Empty);
        ic = gameObject.AddComponent<InstallCheckPlugin>();
        spritecoll2d = sprite.GetComponent<Collider2D>();
        if (webviewobj == null)
        {
            webviewobj = gameObject.AddComponent<WebViewObject>();
            webviewobj.Init(
              (msg) => { Debug.Log(string.Format("CallFromJS[{0}]", msg)); },
              false,
              string.Empty,
              null,
              null,
              true);
        }
    }

    private void Start()
    {
    }

    public bool EnableDisplay()
    {
        // Random.Range with ints excludes the upper bound, so it yields 1 to 9. With rate 10 the
        // roll always passes, and with rate 5 four of nine rolls pass. On refusal the listener
        // gets false; on success it is not called here.
        if (AdUtility.IsAd && !ic.isInstalled(installed) && Random.Range(1, 10) < rate)
        {
            SetUniWebViewMargin();
            Debug.Log("ActAd: Display OK");
            return true;
        }
        Debug.Log("ActAd: dont Displayed");
        spritecoll2d.enabled = false;
        if (OnUniWebComplete != null) OnUniWebComplete(false);
        return false;
    }

    public void Display()
    {
        if (!isinit)
        {
            AdExtension.AdDebug.LogWarning("ActPackage--->Init Err!!");
            return;
        }

        Debug.Log("ActPackage--->Display start!!!!!!!");

        ViewStat = true;

    }

    public void Close()
    {
        if (!isinit)
        {
            AdExtension.AdDebug.LogWarning("ActPackage--->Init Err!!");
            return;
        }
        Debug.Log("ActPackage--->Close start!!!!!!!");
        ViewStat = false;

    }

    private void SetUniWebViewMargin()
    {
        var minWP = UICamera.mainCamera.WorldToScreenPoint(spritecoll2d.bounds.min);
        var maxWP = UICamera.mainCamera.WorldToScreenPoint(spritecoll2d.bounds.max);

        // Margins are distances from each screen edge: on a 1080-pixel-wide screen with the
        // sprite's right edge at 980, the right margin is 100.
        int left = (int)minWP.x;
        int bottom = (int)minWP.y;
        int right = Screen.width - (int)maxWP.x;
        int top = Screen.height - (int)maxWP.y;

        spritecoll2d.enabled = false;

        webviewobj.SetMargins(left, top, right, bottom);
        // A load that throws leaves isinit false, so Display and Close only log.
        try
        {
            webviewobj.LoadURLWithData(GetAccessURL());
            isinit = true;
        }
        catch (System.Exception)
        {
            isinit = false;
        }
    }

    private string GetAccessURL()
    {
        string fid = "10224";
        string url = PublicMethod.StringBuild(ServerExamination.BaseURL.TrimEnd('/').Replace("vampire", "")
            , "api/escape/actpackage.php"
            , "?fid="
            , fid
            , "&os="
            , "android"
            , "&version="
            , "100"
            , "&unique_id="
            , Crypt.Decrypt(PlayerPrefs.GetString("クッキー")));

        // The log keeps only the part before "&unique_id=", so the identifier is not written out.
        Debug.Log("ActWebViewURL------>URL：" + url.Split(new string[] { "&unique_id=" }, System.StringSplitOptions.None)[0]);
        return url;
    }

    /// <summary>
    /// Unlike Display, this does not check isinit.
    /// </summary>
    public void LoadUniWebView()
    {
        ViewStat = true;

    }

    public void Reload()
    {
    }
}
