using System.Collections;
using System.Collections.Generic;
using System.Xml.Linq;
using Game;
using UnityEngine;
using UnityEngine.UI;
using Zero.ZeroEngine.Base;

namespace Zero.UI
{
    /// <summary>
    /// The first-load view (the UFirstLoadView prefab): a status line, a progress bar with its text,
    /// and a notice panel that asks before a large update. While resources initialise, the progress
    /// is the weighted sum of the loading tasks' progress, which arrives through EventDispatcher. The
    /// status lines and the tips come from the first-load texts file.
    /// </summary>
    public class FirstLoadView
    {
        public static FirstLoadView instance = new FirstLoadView();

        private GameObject _viewGO;
        private Text _statusText;
        private Slider _progress;
        private Text _progressText;
        private Text _tipsText;
        private GameObject _noticePanel;
        private bool _isConfirmToUpdate;
        private GameLoadViewStatus _status = GameLoadViewStatus.None;
        private readonly Dictionary<GameResInitTaskType, float> _taskWeights = new Dictionary<GameResInitTaskType, float>();
        private readonly Dictionary<GameResInitTaskType, float> _taskProgresses = new Dictionary<GameResInitTaskType, float>();
        private readonly Dictionary<GameLoadViewStatus, string> _statusTexts = new Dictionary<GameLoadViewStatus, string>();

        public GameObject ViewGO
        {
            get { return _viewGO; }
        }

        public void Init(GameObject go)
        {
            _viewGO = go;
            _statusText = go.transform.Find("Status").GetComponent<Text>();
            _progress = go.transform.Find("Progress").GetComponent<Slider>();
            _progressText = go.transform.Find("Progress/Text").GetComponent<Text>();
            _tipsText = go.transform.Find("Tips").GetComponent<Text>();
            _noticePanel = go.transform.Find("NoticePanel").gameObject;
            _noticePanel.transform.Find("ConfirmButton").GetComponent<Button>().onClick.AddListener(() => SetIsConfirmToUpdate(true));
            _noticePanel.SetActive(false);
            GenGameLoadingTextList();
            EventDispatcher.AddEventListener(GameLoadingEvent.TaskProgUpdated, OnTaskProgUpdated);
        }

        /// <summary>
        /// Reads the status line's text of each stage and the tips from the first-load texts file (XML:
        /// Status elements named after the stages, Tip elements) and shows one tip.
        /// </summary>
        public void GenGameLoadingTextList()
        {
            _statusTexts[GameLoadViewStatus.None] = "";
            ResManager.Instance.SimLoadAB(GameCommPaths.FirstLoadTextsFilePath, OnGameLoadingTextsLoaded);
        }

        private void OnGameLoadingTextsLoaded(Object asset, AssetBundle ab)
        {
            XElement texts = XElement.Parse(((TextAsset)asset).text);
            ab.Unload(true);
            foreach (XElement status in texts.Elements("Status"))
            {
                _statusTexts[(GameLoadViewStatus)System.Enum.Parse(typeof(GameLoadViewStatus), (string)status.Attribute("name"))] = status.Value;
            }
            List<XElement> tips = new List<XElement>(texts.Elements("Tip"));
            _tipsText.text = tips[Random.Range(0, tips.Count)].Value;
            ShowStatusText();
        }

        public void SetStatus(GameLoadViewStatus status)
        {
            _status = status;
            ShowStatusText();
            SetProgress(0f, "");
        }

        // The stage's text, once the texts file has been read.
        private void ShowStatusText()
        {
            string text;
            _statusText.text = _statusTexts.TryGetValue(_status, out text) ? text : "";
        }

        public void SetGameUpdateProgress(float progress, string extraText)
        {
            if (_status == GameLoadViewStatus.GameUpdate)
            {
                SetProgress(progress, extraText);
            }
        }

        public void SetGameResInitProgress(float progress)
        {
            if (_status == GameLoadViewStatus.GameResInit)
            {
                SetProgress(progress, "");
            }
        }

        private void SetProgress(float progress, string extraText)
        {
            _progress.value = Mathf.Clamp01(progress);
            _progressText.text = Mathf.FloorToInt(_progress.value * 100) + "% " + extraText;
        }

        /// <summary>
        /// Each task's share of the resource initialisation, in matching order.
        /// </summary>
        public void SetTaskProgresses(GameResInitTaskType[] taskTypes, float[] weights)
        {
            _taskWeights.Clear();
            _taskProgresses.Clear();
            for (int i = 0; i < taskTypes.Length; ++i)
            {
                _taskWeights[taskTypes[i]] = weights[i];
                _taskProgresses[taskTypes[i]] = 0f;
            }
        }

        private void OnTaskProgUpdated(object[] args)
        {
            if (!(args[0] is GameResInitTaskType))
            {
                return;
            }
            GameResInitTaskType taskType = (GameResInitTaskType)args[0];
            if (!_taskWeights.ContainsKey(taskType))
            {
                return;
            }
            _taskProgresses[taskType] = (float)args[1];
            float total = 0f;
            foreach (KeyValuePair<GameResInitTaskType, float> weight in _taskWeights)
            {
                total += weight.Value * _taskProgresses[weight.Key];
            }
            SetGameResInitProgress(total);
        }

        /// <summary>
        /// Shows the size of the update and waits until the player confirms it.
        /// </summary>
        public IEnumerator ShowNoticePanel(float mbSize)
        {
            _isConfirmToUpdate = false;
            _noticePanel.SetActive(true);
            _noticePanel.transform.Find("Text").GetComponent<Text>().text = string.Format("本次更新{0:F1}MB，是否更新？", mbSize);
            while (!_isConfirmToUpdate)
            {
                yield return null;
            }
            _noticePanel.SetActive(false);
        }

        public void SetIsConfirmToUpdate(bool isConfirm)
        {
            _isConfirmToUpdate = isConfirm;
        }

        public void CloseView()
        {
            if (_viewGO != null)
            {
                _viewGO.SetActive(false);
            }
        }

        public void Dispose()
        {
            EventDispatcher.RemoveEventListener(GameLoadingEvent.TaskProgUpdated, OnTaskProgUpdated);
            if (_viewGO != null)
            {
                Object.Destroy(_viewGO);
            }
            _viewGO = null;
            instance = new FirstLoadView();
        }
    }
}
