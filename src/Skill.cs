/*
 * Runs the laser skill. func_Skill01 costs 40 coins, while skillsuccess fires the same volley
 * without coins. Both need Run to be false and count to be at least 7. Each fires seven
 * LaserBeam_Skill01 prefabs under IBAC.instance.item_group with direction -1. count is zeroed on
 * firing, and each laser adds one when it hits an Enemy or reaches y 1200.
 */
using UnityEngine;
using UnityEngine.UI;

public class Skill : MonoBehaviour
{
    public static Skill instance;
    [SerializeField] public GameObject btn_Skill01;
    /// <summary>
    /// Starting at 7 makes the skill ready at once; it reaches 7 again only after all seven lasers
    /// of the last volley have counted.
    /// </summary>
    [SerializeField] public int count = 7;
    [SerializeField] public GameObject SkillPanel;
    [SerializeField] public GameObject prefabs_Laser;
    // Start is called before the first frame update
    void Start()
    {
        MakeInstance();
    }

    private void MakeInstance()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void ShowPopUpSkill()
    {
        SkillPanel.SetActive(true);
    }

    public void UnShowPopUpSkill()
    {
        SkillPanel.SetActive(false);
    }

    public void func_Skill01()
    {
        // Nothing happens without a CoinController, with fewer than 40 coins, during a shot, or
        // before the previous volley has finished.
        if ((CoinController.instance != null) && (CoinController.instance.GetCoinFromDevice() >= 40) && (GamePlayController.instance.Run == false) && (count >= 7))
        {
            btn_Skill01.GetComponent<Button>().interactable = false;
            CoinController.instance.MinusCoinToDevice(40);
            count = 0;
            // i from -3 to 3 puts the lasers at x = -390 to 390 in steps of 130. Random.Range(1,
            // 8F) is a float, so each start y falls between -1200 and -1025.
            for (int i = -3; i < 4; i++)
            {
                GameObject obj = Instantiate(prefabs_Laser);
                obj.transform.SetParent(IBAC.instance.item_group);
                obj.transform.localScale = new Vector3(1, 1, 1);
                obj.transform.localPosition = new Vector3(i*130f, -1000 - 25*Random.Range(1, 8F), 0f);
                obj.transform.localRotation = Quaternion.identity;
                obj.GetComponent<LaserBeam_Skill01>().direction = -1;
            }
            UnShowPopUpSkill();
        }
    }

    public void WatchVideo()
    {
        UIData.successstate = 2;
        UIData._Instance.ShowRewardedVideo(); // SHOW AD
    }

    public void skillsuccess()
    {
        if ((GamePlayController.instance.Run == false) && (count >= 7))
        {
            btn_Skill01.GetComponent<Button>().interactable = false;
            count = 0;
            for (int i = -3; i < 4; i++)
            {
                GameObject obj = Instantiate(prefabs_Laser);
                obj.transform.SetParent(IBAC.instance.item_group);
                obj.transform.localScale = new Vector3(1, 1, 1);
                obj.transform.localPosition = new Vector3(i * 130f, -1000 - 25 * Random.Range(1, 8F), 0f);
                obj.transform.localRotation = Quaternion.identity;
                obj.GetComponent<LaserBeam_Skill01>().direction = -1;
            }
            UnShowPopUpSkill();
        }
    }
}
