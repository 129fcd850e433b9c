/*
 * Drives the main menu's window switching. Each public Button method closes the open window
 * through DisableAllWindows, opens its own window and moves the coin and crystal counters to the
 * top. ButtonBack restores the start screen and the default counter layout. Start shows the
 * name-entry window when no nickname is saved and asks TutorialManager to show hints 0 and 3.
 * ButtonBattle hides the menu and loads the battle scene asynchronously while showing a
 * percentage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuNavigationButtons : MonoBehaviour
{
   
    [SerializeField] GameObject InterfaceCoinsAndMore;

    [Header("Windows")]
    [SerializeField] GameObject PlayerRatingWindow;
    [SerializeField] GameObject UnitsWindow;
    [SerializeField] GameObject ShopWindow;
    [SerializeField] GameObject SettingsWindow;
    [SerializeField] GameObject LoadingScreen;
    [SerializeField] Text TEXT_LoadingProgress;
    [SerializeField] GameObject MainScreenWindow;  // Стартовый экран
    [SerializeField] GameObject FreeChestWindow;

    [SerializeField] GameObject EnterNameWindow;   // Окно ввода имени

    [Header("Interface")]
    [SerializeField] RectTransform CoinsTransform;
    [SerializeField] RectTransform CristalsTransform;



    private void Start()
    {
       
        // Проверка есть ли у игрока ник
        if(!PlayerPrefs.HasKey("Nickname"))
        {
            EnterNameWindow.SetActive(true);
        }


        // Проверка для показа подсказки
        TutorialManager.current.CheckOnShow(0);
        TutorialManager.current.CheckOnShow(3);

    }

    void CoinsAndCrystalsToTop()
    {
        // Puts both counters on one row at y 485, whereas CoinsAndCrystalsToDefault stacks them at
        // x 30 with y 330 and 230.
        CoinsTransform.anchoredPosition = new Vector2(30, 485);
        CristalsTransform.anchoredPosition = new Vector2(300, 485);
    }
    void CoinsAndCrystalsToDefault()
    {
        CoinsTransform.anchoredPosition = new Vector2(30, 330);
        CristalsTransform.anchoredPosition = new Vector2(30, 230);
    }

    /// <summary>
    /// Closes at most one window, the first found active in this order, then resets the counters to
    /// their default layout and shows or hides the start screen as asked.
    /// </summary>
    void DisableAllWindows(bool ShowStartScreen)
    {
        if(PlayerRatingWindow.activeSelf == true)
        {
            PlayerRatingWindow.SetActive(false);
        }
        else if(UnitsWindow.activeSelf == true)
        {
            UnitsWindow.SetActive(false);
        }
        else if(ShopWindow.activeSelf == true)
        {
            ShopWindow.SetActive(false);
        }
        else if(FreeChestWindow.activeSelf == true)
        {
            FreeChestWindow.SetActive(false);
        }
        else if (SettingsWindow.activeSelf == true)
        {
            SettingsWindow.SetActive(false);
        }

        CoinsAndCrystalsToDefault();
        MainScreenWindow.SetActive(ShowStartScreen);
    }

    public void ButtonBack()
    {
        DisableAllWindows(true);
    }

    public void CloseEnterNameWindow()
    {
        EnterNameWindow.SetActive(false);
    }

    public void ButtonPlayerProfile()
    {
        DisableAllWindows(false);
        PlayerRatingWindow.SetActive(true);
        CoinsAndCrystalsToTop();
    }

    public void ButtonArmy()
    {
        DisableAllWindows(false);
        UnitsWindow.SetActive(true);
        CoinsAndCrystalsToTop();


        // Проверяем обучение игрока
        if (TutorialManager.current.GetIndex() == 3)
        {
            // Opening the army window while tutorial step 3 is current saves step 4 and shows its
            // hint.
            TutorialManager.current.ShowNextPopUp();
        }
    }

    public void ButtonShop()
    {
        DisableAllWindows(false);
        ShopWindow.SetActive(true);
        CoinsAndCrystalsToTop();
    }

    public void ButtonSettings()
    {
        DisableAllWindows(false);
        SettingsWindow.SetActive(true);
        CoinsAndCrystalsToTop();
    }

    public void ButtonFreeChest()
    {
        DisableAllWindows(false);
        FreeChestWindow.SetActive(true);
        CoinsAndCrystalsToTop();
    }

    // Кнопка запуска игры
    public void ButtonBattle()
    {
        DisableAllWindows(false);
        InterfaceCoinsAndMore.SetActive(false);
        LoadingScreen.SetActive(true);
        StartCoroutine("LoadAsync");

    
          // HidePopUp also advances and saves the tutorial index, so leaving for battle counts the
          // current hint as seen.
          TutorialManager.current.HidePopUp();
        
    }

    IEnumerator LoadAsync()
    {
        // Ассинхронная загрузка
        AsyncOperation loading = SceneManager.LoadSceneAsync("Test_Playground");

        while (!loading.isDone)
        {
            // LoadSceneAsync reports progress only up to 0.9 before the scene activates, so
            // dividing by 0.9 maps it to 0–100; for example, 0.45 shows 50%.
            float progress = Mathf.Clamp01(loading.progress / 0.9f) * 100;

            TEXT_LoadingProgress.text = $"Loading... {(int)progress}%";
            yield return null;
        }
    }
}
