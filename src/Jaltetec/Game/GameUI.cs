/*
 * Runs the in-level HUD and menu panels. InitUI must run first: it caches the health bar's
 * starting width, the popup object and the GameEnd transform, hides the panels and initialises the
 * shop. After that, the Set*UI methods write numbers to Text fields, and SetHealthUI and
 * SetShieldUI scale bar widths. At game over, InitGameover fills the success or failure panel from
 * GameControl.m_control and shows it. FromPause makes HidePauseMenu bring MainUI back only when
 * ShowPauseMenu hid it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Jaltetec.Game
{
    /// <summary>
    /// Main UI class which takes care of all menu operations and HUD display.
    /// </summary>
    public class GameUI : MonoBehaviour
    {
        /// <summary>
        /// InitShop is called on this at the end of InitUI, so it must be assigned in the
        /// inspector.
        /// </summary>
        public Sh.Generic.SHShop _shShop;

        // Major menus
        public GameObject MainUI;
        public GameObject ObjectiveUI;
        public GameObject PauseMenu;
        public GameObject LevelFailedMenu;
        public GameObject LevelSuccessMenu;
        public GameObject ResurrectMenu;
        public GameObject GamecompleteMenu;

        /// <summary>
        /// Only ShowGameCompletion writes to this, filling it with Strings.STR_GAMECOMPLETE.
        /// </summary>
        public Text InfoText;

        //For final level set this to true
        public bool isFinalLevel;

        //HUD UI components
        public Image HealthImage;
        public Image ShieldImage;
        public Text LevelText;
        public Text ScoreText;
        public Text CoinsText;
        public Text LivesText;
        public Text ReqLivesText;
        public Text BulletsText;
        /// <summary>
        /// Must contain a child named BulletCount, which UpdateWeaponPanel looks up by name on
        /// every call.
        /// </summary>
        public Transform WeaponPanel;

        public Image WeaponIcon;

        public GameObject ObjStar1;
        public GameObject ObjStar2;
        public GameObject ObjStar3;

        /// <summary>
        /// Full width of the health bar, read once in InitUI. The health bar and the shield bar
        /// both scale from this value, so the shield bar takes the health bar's starting width.
        /// </summary>
        private float StartWidth;
        /// <summary>
        /// True only between ShowPauseMenu and the next HidePauseMenu.
        /// </summary>
        private bool FromPause;
        //Popup UI components
        private GameObject PopupMessage;

        /// <summary>
        /// Found by tag in InitUI; FindGameObjectWithTag returns null when no object carries the
        /// "GameEnd" tag, and reading .transform then throws.
        /// </summary>
        private Transform GameEnd;

        /// <summary>
        /// Initializes the UI for the given level.
        /// </summary>
        public void InitUI(int currentLevel)
        {
            // Popups
            StartWidth = HealthImage.transform.GetComponent<RectTransform>().rect.width;
            // The popup is a child of MainUI named PopupMessage. It must be found before
            // HidePopUpMessage runs, because that method dereferences it.
            PopupMessage = MainUI.transform.Find("PopupMessage").gameObject;
            HidePopUpMessage();

            // MainUI ends up hidden here; HideObjective, or HidePauseMenu after a pause, is what
            // shows it again.
            InitObjective(currentLevel);
            HideLevelFailed();
            HideLevelSuccess();
            HideMainUI();
            HidePauseMenu();

            //if final level hide game completion
            if (isFinalLevel)
            {
                // GamecompleteMenu is only touched when isFinalLevel is set; on other levels it
                // keeps whatever active state the scene gave it.
                HideGameCompletion();
            }
            HideResurrectMenu();

            // Must follow the GameControl weapon being set, since it reads the current weapon id.
            UpdateWeaponPanel();

            _shShop.InitShop();

            GameEnd = GameObject.FindGameObjectWithTag("GameEnd").transform;
        }

        public void UpdateWeaponPanel()
        {
            // The bullet counter ends up active exactly when the weapon id differs from
            // WEAPON_NONE. Call this again after the weapon changes.
            int weaponID = GameControl.m_control.m_weapon.GetWeaponId();
            Transform BulletCount = WeaponPanel.Find("BulletCount");
            BulletCount.gameObject.SetActive(true);
            if (weaponID == GameConstants.WEAPON_NONE)
                BulletCount.gameObject.SetActive(false);
        }

        private void InitObjective(int currentLevel)
        {
            // currentLevel is zero-based and shown plus one: 0 becomes "1" here and "LEVEL 1" in
            // the header.
            LevelText.text = (currentLevel + 1).ToString();
            ObjectiveUI.transform.Find("Panel").FindChild("Header").GetComponent<Text>().text = "LEVEL " + (currentLevel + 1).ToString();
            // LevelObjs has 20 entries, so currentLevel must be in 0..19 or the index throws.
            ObjectiveUI.transform.Find("Panel").FindChild("Description").GetComponent<Text>().text = Strings.LevelObjs[currentLevel];
            ObjectiveUI.transform.Find("Panel").FindChild("Score").GetComponent<Text>().text = "High Score : " + GameControl.m_control.GetHighScore();

        }

        public void SetScoreUI(long Score)
        {
            ScoreText.text = Score.ToString();
        }

        public void SetCoinsUI(long coins)
        {
            CoinsText.text = coins.ToString();
        }

        public void SetLivesUI(long lives)
        {
            LivesText.text = lives.ToString();
        }

        public void SetReqLivesUI(long reqlives)
        {
            ReqLivesText.text = reqlives.ToString();
        }

        public void SetBulletsUI(long bullets)
        {
            BulletsText.text = bullets.ToString();
        }

        public void SetWeaponIcon(Sprite icon)
        {
            WeaponIcon.sprite = icon;
        }

        /// <summary>
        /// Sets the health.
        /// </summary>
        public void SetHealthUI(float health)
        {
            // Health is a percentage of StartWidth. With StartWidth 200 and health 40, width = 200
            // * 40 / 100 = 80. Negative values are clamped to 0 so the width never goes below
            // zero.
            if (health < 0)
                health = 0f;
            // This local named transform hides the component's own transform property inside this
            // method.
            RectTransform transform = HealthImage.transform.GetComponent<RectTransform>();
            float width = StartWidth * health / 100;
            transform.sizeDelta = new Vector2(width, transform.rect.height);
        }

        public void SetShieldUI(float health)
        {
            if (health < 0)
                health = 0f;
            // Same percentage rule as SetHealthUI, also scaled from the health bar's StartWidth.
            RectTransform transform = ShieldImage.transform.GetComponent<RectTransform>();
            float width = StartWidth * health / 100;
            transform.sizeDelta = new Vector2(width, transform.rect.height);
        }


        private void ShowMainUI()
        {
            MainUI.SetActive(true);
        }

        private void HideMainUI()
        {
            MainUI.SetActive(false);
        }

        public void ShowObjective()
        {
            ObjectiveUI.SetActive(true);
        }

        public void HideObjective()
        {
            ObjectiveUI.SetActive(false);
            ShowMainUI();
        }

        public void ShowPauseMenu()
        {
            FromPause = true;
            HideMainUI();
            PauseMenu.SetActive(true);
        }

        public void HidePauseMenu()
        {
            PauseMenu.SetActive(false);
            // InitUI calls this with FromPause false, so MainUI stays hidden at level start; after
            // ShowPauseMenu it is restored.
            if (FromPause)
                ShowMainUI();
            FromPause = false;
        }

        /// <summary>
        /// Displays the popup message.
        /// </summary>
        public void ShowPopupMessage(string message)
        {
            PopupMessage.GetComponent<Text>().text = message;
            PopupMessage.SetActive(true);
            // Invoke does not cancel an earlier pending call. If messages are shown at t=0 and
            // t=0.3, both are hidden at t=0.5, so the second message is visible for only 0.2
            // seconds.
            Invoke("HidePopUpMessage", 0.5f);
        }

        /// <summary>
        /// Hides the popup message.
        /// </summary>
        private void HidePopUpMessage()
        {
            PopupMessage.SetActive(false);
        }

        public void ShowGameCompletion()
        {
            InfoText.text = Strings.STR_GAMECOMPLETE;
            GamecompleteMenu.SetActive(true);
        }

        public void HideGameCompletion()
        {
            GamecompleteMenu.SetActive(false);
        }

        public void InitGameover(bool success)
        {
            if (success)
            {
                Transform panel = LevelSuccessMenu.transform.Find("Panel");

                Text header = panel.FindChild("Header").GetComponent<Text>();
                // GetReplacedString puts the one-based level number in place of '%': LevelNumber 2
                // gives "Level 3 completed".
                header.text = Strings.GetReplacedString(Strings.STR_LEVELSUCCESS, (GameControl.m_control.m_level.LevelNumber+1).ToString(), '%');

                panel.FindChild("Score").GetComponent<Text>().text = "Score : " + GameControl.m_control.GetCurrentScore().ToString();
                panel.FindChild("Highscore").GetComponent<Text>().text = "High Score : " + GameControl.m_control.GetHighScore().ToString();

                GameObject Stars = panel.Find("Stars").FindChild("Earned").gameObject;
                // Star1 shows for any count above 0, Star2 for 2 or 3, and Star3 only for 3; a
                // count above 3 lights only Star1. A count of 0 hides the whole Earned group.
                // Stars are only ever switched on here.
                if (GameControl.m_control.m_level.StarsEarned > 0)
                {
                    Stars.transform.Find("Star1").gameObject.SetActive(true);
                    if (GameControl.m_control.m_level.StarsEarned == 2)
                        Stars.transform.Find("Star2").gameObject.SetActive(true);
                    if (GameControl.m_control.m_level.StarsEarned == 3)
                    {
                        Stars.transform.Find("Star2").gameObject.SetActive(true);
                        Stars.transform.Find("Star3").gameObject.SetActive(true);
                    }
                }
                else
                {
                    Stars.SetActive(false);
                }

                ShowLevelSuccess();
            }
            else
            {
                Transform panel = LevelFailedMenu.transform.Find("Panel");

                Text header = panel.FindChild("Header").GetComponent<Text>();
                // The failure panel only gets its header; score and high score are not written.
                header.text = Strings.GetReplacedString(Strings.STR_LEVELFAILED, (GameControl.m_control.m_level.LevelNumber + 1).ToString(), '%');
                ShowLevelFailed();

            }
        }

        public void ShowParticles(int id, float offset, Vector3 pos)
        {
            // The prefab is loaded from Resources on every call. ParticleRes has a single entry,
            // so 0 is the only valid id.
            GameObject obj = Resources.Load<GameObject>(Strings.ParticleRes[id]);
            // The clone is placed at pos with the prefab's own rotation and is activated, so it
            // shows even if the prefab is saved inactive.
            GameObject obj2 = (GameObject)Instantiate(obj, pos, obj.transform.rotation);
            obj2.SetActive(true);
        }

        public void ShowResurrectMenu()
        {
            ResurrectMenu.SetActive(true);
        }

        public void HideResurrectMenu()
        {
            ResurrectMenu.SetActive(false);
        }

        public void ShowLevelFailed()
        {
            LevelFailedMenu.SetActive(true);
        }

        public void HideLevelFailed()
        {
            LevelFailedMenu.SetActive(false);
        }

        public void ShowLevelSuccess()
        {
            LevelSuccessMenu.SetActive(true);
        }

        public void HideLevelSuccess()
        {
            LevelSuccessMenu.SetActive(false);
        }


    }
}
