using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System;

public class BGEditorView : MonoBehaviour
{
    /// <summary>
    /// Assigned by the first instance whose Start runs; later instances leave it pointing at the
    /// first.
    /// </summary>
    public static BGEditorView Instance;
    //默认数据
    private string ballName = "这只是一个球啊";
    private int score = 10;
    private int mapID = 1004;
    //路径
    private string resprefab = "XG/Element/Player/Skin/Prefab/Body/";    //3d球模型地址
    private string resmat = "XG/Element/Player/Skin/Material/Body/";    //3d球模型材质地址
    private string resmap = "XG/Map/";    //地图地址
    //模型
    private GameObject ball;    //球
    public GameObject currMap;    //地图
    private GameObject facadeGrid;    //预设球节点
    private GameObject mapGrid;   //地图节点
    private GameObject curFacadeBTN;    //当前预设球按钮
    private GameObject curMapBTN;   //当前地图按钮
    public GameObject obj_FacadeBTN;    //预设球按钮
    public GameObject obj_MapBTN;   //地图按钮
    private GameObject panelBTN;    //棋盘开关按钮
    private GameObject panel;    //棋盘背景
    private GameObject inputScore;    //设置体积背景
    private GameObject hero_followObject;    //主角跟随节点
    private GameObject player;    //主角
    private GameObject anchor;    //锚点
    public GameObject curball;    //当前球
    private GameObject MessagePanel;  //提示信息背景
    public GameObject msgobj; //提示信息
    //用户UI
    private Text textShowScore;   //显示体积textShowScore
    private Text textShowScale;   //显示缩放倍率
    private Text textShowPos;     //显示位置
    private Text textShowCamSize; //显示相机大小

    void Start()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        // These child paths must exist in the prefab; a missing one makes FindChild return null
        // and the .gameObject access throw.
        panel = transform.FindChild("PanelObject/Panel").gameObject;
        facadeGrid = transform.FindChild("PanelObject/Panel/FacadeConfig/FacadeScrollView/Viewport/Grid").gameObject;
        mapGrid = transform.FindChild("PanelObject/Panel/MapConfig/ScrollView/Viewport/Grid").gameObject;
        panelBTN = transform.FindChild("PanelBtn").gameObject;
        panelBTN.GetComponent<Button>().onClick.AddListener(OpenPanel);
        // GameObject.Find only returns active objects, so hero_followObject and MessagePanel must
        // be active when Start runs.
        hero_followObject = GameObject.Find("hero_followObject");
        player = hero_followObject.transform.FindChild("Player").gameObject;
        anchor = player.transform.FindChild("Dir/Model/Anchor").gameObject;
        MessagePanel = GameObject.Find("MessagePanel");
        inputScore = transform.FindChild("ValueConfig/InputField").gameObject;
        textShowScore = transform.FindChild("TextShow/TextScore").GetComponent<Text>();
        textShowScale = transform.FindChild("TextShow/TextScale").GetComponent<Text>();
        textShowPos = transform.FindChild("TextShow/TextPos").GetComponent<Text>();
        textShowCamSize = transform.FindChild("TextShow/TextCamScale").GetComponent<Text>();
        player.transform.position = Vector3.zero;
        // The default map is loaded with no button highlighted; the first ChangeMap still destroys
        // it through currMap.
        currMap = Instantiate(Resources.Load(resmap + "Map1004/Map1004")) as GameObject;
    }

    //换装
    public void BuildPanel()
    {
        // Facade rows use column 0 as the ID shown and later matched, and column 4 as the name;
        // ChangeFacade reads columns 2 and 3. Calling BuildPanel again adds a second set of
        // buttons.
        for (int i = 0; i < BGEditorModel.Instance.facadeList.Count; i++)
        {
            // Declared inside the loop so each listener lambda captures its own button instead of
            // one shared variable.
            GameObject btn;
            btn = Instantiate<GameObject>(obj_FacadeBTN, facadeGrid.transform);
            btn.transform.FindChild("TextID").GetComponent<Text>().text = BGEditorModel.Instance.facadeList[i][0];
            btn.transform.FindChild("TextName").GetComponent<Text>().text = BGEditorModel.Instance.facadeList[i][4];
            btn.GetComponent<Button>().onClick.AddListener(() => {ChangeFacade(btn);});
        }
        for (int i = 0; i < BGEditorModel.Instance.mapList.Count; i++)
        {
            GameObject btn;
            btn = Instantiate<GameObject>(obj_MapBTN, mapGrid.transform);
            btn.transform.FindChild("TextID").GetComponent<Text>().text = BGEditorModel.Instance.mapList[i][0];
            // Map rows use column 1 for the name.
            btn.transform.FindChild("TextName").GetComponent<Text>().text = BGEditorModel.Instance.mapList[i][1];
            btn.GetComponent<Button>().onClick.AddListener(() => { ChangeMap(btn); });
        }
    }
    //换装方法
    private void ChangeFacade(GameObject _btn)
    {
        // Every row is checked, but once a match sets curFacadeBTN to this button, later rows with
        // the same ID fail the second test, so at most one ball is built per click; clicking the
        // selected button does nothing.
        for (int i = 0; i < BGEditorModel.Instance.facadeList.Count; i++)
        {
            if (_btn.transform.FindChild("TextID").GetComponent<Text>().text == BGEditorModel.Instance.facadeList[i][0]
                && curFacadeBTN != _btn)
            {
                // Used when no ball exists yet: the new ball starts at the origin with an
                // unrotated Roll node.
                Vector3 pos = Vector3.zero;
                Quaternion rotation = Quaternion.identity;
                Debug.Log(_btn.transform.FindChild("TextID").GetComponent<Text>().text);
                if (curFacadeBTN)
                {
                     curFacadeBTN.GetComponent<Image>().color = Color.white;
                }
                if (curball != null)
                {
                    // The old ball's position and Roll rotation are carried over so the new skin
                    // appears in the same place and rolled pose.
                    pos = curball.transform.position;
                    rotation = curball.transform.FindChild("Roll").transform.localRotation;
                    Destroy(curball);
                }
                curFacadeBTN = _btn;
                curFacadeBTN.GetComponent<Image>().color = Color.yellow;
                // With an empty prefab name the old ball is already destroyed and the button
                // already highlighted; only a message is shown.
                if (BGEditorModel.Instance.facadeList[i][2].ToString() != "")
                {
                    //实例化相应球预设
                    curball = Instantiate(Resources.Load(resprefab + BGEditorModel.Instance.facadeList[i][2].ToString())) as GameObject;
                    GameObject rollgameobj = curball.transform.FindChild("Roll").gameObject;
                    Material mat = Resources.Load(resmat + BGEditorModel.Instance.facadeList[i][3].ToString()) as Material;
                    // foreach over a Transform visits only direct children; each one needs a
                    // MeshRenderer or the assignment throws.
                    foreach (Transform t in rollgameobj.transform)
                    {
                        t.GetComponent<MeshRenderer>().material = mat;
                    }
                    // Parenting keeps the world transform, so scale and rotation are then reset
                    // locally and the saved world position reapplied.
                    curball.transform.SetParent(anchor.transform);
                    curball.transform.localScale = new Vector3(1f, 1f, 1f);
                    curball.transform.localRotation = Quaternion.identity;
                    curball.transform.position = pos;
                    rollgameobj.transform.localRotation = rotation;
                    // Points the follow component at the new Roll node so it rotates the ball that
                    // now exists.
                    BGEditorControll.Instance.m_follow.rotateTarget = rollgameobj.transform;
                }
                else
                {
                    ShowMessage("没有模型数据");
                }
            }
        }
    }
    //换场景方法
    private void ChangeMap(GameObject _btn)
    {
        for (int i = 0; i < BGEditorModel.Instance.mapList.Count; i++)
        {
            if (_btn.transform.FindChild("TextID").GetComponent<Text>().text == BGEditorModel.Instance.mapList[i][0]
                && curMapBTN != _btn)
            {
                if (curMapBTN)
                {
                     curMapBTN.GetComponent<Image>().color = Color.white;
                }
                // The current map is destroyed before the row's ID is checked, so an empty ID
                // leaves no map loaded.
                if (currMap != null)
                {
                    Destroy(currMap);
                }
                curMapBTN = _btn;
                curMapBTN.GetComponent<Image>().color = Color.yellow;
                if (BGEditorModel.Instance.mapList[i][0].ToString() != "")
                {
                    // For an ID of 1004 the path is XG/Map/Map1004/Map1004, the same map Start
                    // loads.
                    Debug.Log(resmap + "Map" + BGEditorModel.Instance.mapList[i][0].ToString() + "/Map" + BGEditorModel.Instance.mapList[i][0].ToString());
                    currMap = Instantiate(Resources.Load(resmap + "Map" + BGEditorModel.Instance.mapList[i][0].ToString() + "/Map" + BGEditorModel.Instance.mapList[i][0].ToString())) as GameObject;
                }
                else
                {
                    ShowMessage("没有地图数据");
                }
            }
        }
    }
    //动态数值设置
    public void ChangeScore()
    {
        // Convert.ToInt32 only validates: non-numeric or out-of-range text ends in the catch with
        // a message. The text comes from the field's Text child, i.e. what is displayed.
        try
        {
            int text = Convert.ToInt32(inputScore.transform.FindChild("Text").GetComponent<Text>().text);
        }
        catch
        {
            ShowMessage("请输入不小于10的整数");
            return;
        }
        // Example: "25" sets score to 25 and rescales through ChangeScale(25); "9" shows the
        // message; 10 is the smallest accepted value.
        if (int.Parse(inputScore.transform.FindChild("Text").GetComponent<Text>().text) >= 10)
        {
            BGEditorModel.Instance.score = int.Parse(inputScore.transform.FindChild("Text").GetComponent<Text>().text);
            BGEditorControll.Instance.ChangeScale(BGEditorModel.Instance.score);
        }
        else
        {
            ShowMessage("请输入不小于10的整数");
        }
    }
    //棋盘开关
    private void OpenPanel()
    {
        // activeInHierarchy also reads false when a parent is inactive, and in that case this
        // branch activates the panel.
        if (panel.activeInHierarchy)
        {
            panel.SetActive(false);
        }
        else
        {
            panel.SetActive(true);
        }
    }
    //消息提示
    private void ShowMessage(string msg)
    {
        // Each call instantiates a new copy of msgobj under MessagePanel; earlier messages are not
        // removed here.
        GameObject obj = Instantiate(msgobj, MessagePanel.transform);
        obj.transform.FindChild("Text").GetComponent<Text>().text = msg;
    }
    //UI展示
    public void ShowText()
    {
        // Copies four current values from BGEditorControll into the status texts; it has to be
        // called again to refresh them.
        textShowScore.text = BGEditorControll.Instance.currScore.ToString();
        textShowScale.text = BGEditorControll.Instance.scale.ToString();
        textShowPos.text = BGEditorControll.Instance.m_pos.ToString();
        textShowCamSize.text = BGEditorControll.Instance.camSize.ToString();
    }
}
