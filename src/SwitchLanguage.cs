/*
 * Fills a dropdown with language names and, when ChangeValue runs, passes the SystemLanguage at
 * the selected index to ZHLocalization.ManualSetLanguage.
 */
using UnityEngine;

public class SwitchLanguage : MonoBehaviour {

	public UnityEngine.UI.Dropdown dropDownItem;
	string[] languageNames = {"中文简体", "中文繁体", "英语", "日语", "法语", "德语", "意大利语", "韩语", "俄语", "西班牙", "阿拉伯",
	"葡萄牙语", "荷兰语", "土耳其语", "泰语", "越南语", "印尼语"};
	/// <summary>
	/// Parallel to languageNames: both hold 17 entries in the same order, because the dropdown
	/// index picks from this array, so a name added without its language here would map to the
	/// wrong entry.
	/// </summary>
	SystemLanguage[] sysLauArr = {SystemLanguage.Chinese, SystemLanguage.ChineseTraditional, SystemLanguage.English, SystemLanguage.Japanese, 
		SystemLanguage.French, SystemLanguage.German, SystemLanguage.Italian, SystemLanguage.Korean, SystemLanguage.Russian, 
		SystemLanguage.Spanish, SystemLanguage.Arabic, SystemLanguage.Portuguese, SystemLanguage.Dutch, SystemLanguage.Turkish,
		SystemLanguage.Thai, SystemLanguage.Vietnamese, SystemLanguage.Indonesian};

	void Start () {
        UpdateDropDownItem(languageNames);
	}

	//显示数据
    void UpdateDropDownItem(string[] showNames)
    {
        dropDownItem.options.Clear(); //清空所有

        for (int i = 0; i < showNames.Length; i++)
        {
            UnityEngine.UI.Dropdown.OptionData option = new UnityEngine.UI.Dropdown.OptionData();
            option.text = showNames[i];
            dropDownItem.options.Add(option);
        }

       // Only the caption text is set; the dropdown's selected value is left as is.
       dropDownItem.captionText.text = showNames[0];
    }

    public void ChangeValue()
    {
        ZHLocalization.ManualSetLanguage(sysLauArr[dropDownItem.value]);
    }

}
