/*
 * Places a UniWebView over the screen area covered by this object's RectTransform. Awake adds the
 * web view component. Start measures the rect's screen corners through GameGlobal.uiCamera and
 * sets the web view insets. The listener methods add or remove handlers on the web view's events
 * and need Awake to have run, since webView is null before it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace MELRAVO.Game.Utils.Component.ForUniWebView
{
    [RequireComponent(typeof(RectTransform))]
    public class MobileWebView : UIBehaviour
    {
      
        private UniWebView _webView;
        private RectTransform _rectTran;

        public UniWebView webView
        {
            get
            {
                return _webView;
            }
        }

        public void AddLoadCompleteListener(UniWebView.LoadCompleteDelegate listener)
        {
            webView.OnLoadComplete += listener;
        }

        public void RemoveLoadCompleteListener(UniWebView.LoadCompleteDelegate listener)
        {
            webView.OnLoadComplete -= listener;
        }

        /// <summary>
        /// 窗体是否继续关闭
        /// </summary>
        /// <param name="listener"></param>
        public void AddWebViewShouldCloseListener(UniWebView.WebViewShouldCloseDelegate listener)
        {
            webView.OnWebViewShouldClose += listener;
        }

        public void RemoveWebViewShouldCloseListener(UniWebView.WebViewShouldCloseDelegate listener)
        {
            webView.OnWebViewShouldClose -= listener;
        }


        /// <summary>
        /// 这个是安卓返回键监听
        /// </summary>
        /// <param name="listener"></param>
        public void AddReceivedKeyCodeListener(UniWebView.ReceivedKeyCodeDelegate listener)
        {
            webView.OnReceivedKeyCode += listener;
        }

        public void RemoveReceivedKeyCodeListener(UniWebView.ReceivedKeyCodeDelegate listener)
        {
            webView.OnReceivedKeyCode -= listener;
        }

        /// <summary>
        /// 页面加载监听(在这里可以获取url)
        /// </summary>
        /// <param name="listener"></param>
        public void AddOnLoadBeginListener(UniWebView.LoadBeginDelegate listener)
        {
            webView.OnLoadBegin += listener;
        }

        public void RemoveOnLoadBeginListener(UniWebView.LoadBeginDelegate listener)
        {
            webView.OnLoadBegin -= listener;
        }
      
        private void Init()
        {
            CaculateInsets();
        }

        private void CaculateInsets()
        {
            // GetWorldCorners fills bottom-left, top-left, top-right, bottom-right, so corners 0
            // and 2 are opposite.
            Vector3[] corners = new Vector3[4];
            _rectTran.GetWorldCorners(corners);
            Vector3 p1 = GameGlobal.uiCamera.WorldToScreenPoint(corners[0]);
            Vector2 p2 = GameGlobal.uiCamera.WorldToScreenPoint(corners[2]);

            // Example: on a 1080x1920 screen, bottom-left (100,200) and top-right (980,1700) give
            // left 100, down 200, right 100 and up 220. The int casts drop fractions.
            int left = (int)p1.x;
            int down = (int)p1.y;
            int right = (int)(Screen.width - p2.x);
            int up = (int)(Screen.height - p2.y);
            // Set once at Start; later layout changes are not followed.
            webView.insets = new UniWebViewEdgeInsets(up, left, down, right);
        }

        protected void Update()
        {
        }

        void Start()
        {
            Init();
        }
        void Awake()
        {
            _rectTran = GetComponent<RectTransform>();

            // A new UniWebView is added to this GameObject each time Awake runs.
            _webView = gameObject.AddComponent<UniWebView>();
        }


    }
}
