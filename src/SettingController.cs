/*
 * Keeps the menu and reporter volume sliders in PlayerPrefs and applies them to their audio
 * sources. SaveSetting writes both slider values and then calls SetSetting. SetSetting reads them
 * back into the sliders and volumes, shows the profile's win, loss and cup texts, and opens the
 * settings object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class SettingController : MonoBehaviour
{
    public Slider MenuSoundSlider;
    public Slider reporterSlide;
    private SoundManager soundManager;
    public AudioSource RepoterSound;
    public AudioSource MenuSound;
    public GameObject MateViwer;
    public Text WinTxt;
    public Text CupTxt;
    public Text LoseTxt;
    public GameObject SettingGameObject;
    void Start()
    {
        
        soundManager = FindObjectOfType<SoundManager>();
       
    }
    public void SaveSetting()
    {
        PlayerPrefs.SetFloat("MenuSound", MenuSoundSlider.value);
        PlayerPrefs.SetFloat("ReporterSound", reporterSlide.value);
        SetSetting();
    }
    public void SetSetting()
    {
        WinTxt.text=LocalDataCtrl.ins.Profile.win.GetString();
        LoseTxt.text = LocalDataCtrl.ins.Profile.loss.GetString();
        CupTxt.text = LocalDataCtrl.ins.Profile.Cup.GetString();
        // A missing key falls back to 0.55 for both the sliders and the volumes.
        MenuSoundSlider.value = PlayerPrefs.GetFloat("MenuSound", .55f);
        reporterSlide.value = PlayerPrefs.GetFloat("ReporterSound", .55f);
        // Volumes are read from PlayerPrefs rather than from the sliders, so they match what was
        // last saved.
        RepoterSound.volume = PlayerPrefs.GetFloat("ReporterSound", .55f);
        MenuSound.volume = PlayerPrefs.GetFloat("MenuSound", .55f);
        SettingGameObject.SetActive(true);
    }
    public void ChangeQuality(int level)
    {
        // level is an index into the project's quality levels.
        QualitySettings.SetQualityLevel(level);
    }




}
