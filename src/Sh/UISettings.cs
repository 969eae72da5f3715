/*
 * Builds the settings list from a fixed string of entries, each with an on text, an off text and
 * an action number, deserialized by Util.DeserializeScores into dictionaries.
 * PopulateSettingsItems clears the scroll view and creates one button per entry. Each button is
 * labelled from the current Audio flags. Its click handler toggles music or sound, or opens the
 * info menu, then relabels that same button. Every call rebuilds the list from scratch.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Jaltetec;
using Game = Jaltetec.Game;

namespace Sh
{
    namespace Generic
    {
        public class UISettings : MonoBehaviour
        {

            [SerializeField]
            private GameObject SettingsEntry;
            [SerializeField]
            private GameObject SettingsScrollView;

            private static string Options = "{\"data\": [{\"text\":\"MUSIC : ON\", \"text_off\":\"MUSIC : OFF\", \"action\":0},{\"text\":\"SOUND : ON\", \"text_off\":\"SOUND : OFF\", \"action\":1},{\"text\":\"ABOUT GAME\", \"text_off\":\"ABOUT GAME\", \"action\":2},]}";
            private List<object> SettingsList;

            public void PopulateSettingsItems()
            {

                SettingsList = Util.DeserializeScores(Options);
                // Removes items from earlier calls so repeated population does not stack duplicate
                // buttons.
                foreach (Transform child in SettingsScrollView.transform)
                {
                    Destroy(child.gameObject);
                }

                foreach (object dataObject in SettingsList)
                {
                    Dictionary<string, object> entry = (Dictionary<string, object>)dataObject;

                    GameObject SettingsItem = Instantiate(SettingsEntry);
                    // Passing false keeps the prefab's local layout values instead of preserving
                    // its world position under the new parent.
                    SettingsItem.transform.SetParent(SettingsScrollView.transform, false);
                    
                    // action chooses both the label key and the click behaviour; a value other
                    // than 0 to 2 leaves OptionText null, and the label lookup then throws.
                    int ItemIndex = int.Parse(entry["action"].ToString());
                    string OptionText = null;

                    switch (ItemIndex)
                    {
                        case 0:
                            OptionText = Audio._audio.IsMusicEnabled() ? "text" : "text_off";
                            break;
                        case 1:
                            OptionText = Audio._audio.IsSoundEnabled() ? "text" : "text_off";
                            break;
                        case 2:
                            OptionText = "text";
                            break;
                    }

                    SettingsItem.transform.Find("Text").GetComponent<Text>().text = entry[OptionText].ToString();

                    Button button = SettingsItem.GetComponent<Button>();

                    // The lambda captures this iteration's ItemIndex, SettingsItem, entry and
                    // OptionText, so each button updates only its own label.
                    button.onClick.AddListener(() =>
                    {
                        switch (ItemIndex)
                        {
                            case 0:
                                Audio._audio.ToggleMusic();
                                OptionText = Audio._audio.IsMusicEnabled() ? "text" : "text_off";
                                break;
                            case 1:
                                Audio._audio.ToggleSound();
                                OptionText = Audio._audio.IsSoundEnabled() ? "text" : "text_off";
                                break;
                            case 2:
                                Game.MenuControl._menuControl.ShowInfoMenu();
                                break;
                        }

                        // For the about entry, OptionText stays "text" from setup, so the label is
                        // rewritten unchanged.
                        SettingsItem.transform.Find("Text").GetComponent<Text>().text = entry[OptionText].ToString();
                    });
                }
            }
        }
    }
}
