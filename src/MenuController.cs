using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using Google.Play.Review;


/// <summary>
/// Скрипт для установки ника и оценке игры
/// </summary>
public class MenuController : MonoBehaviour
{
   

    [SerializeField] private Text TextLevelNumber;
    [SerializeField] private Text TextNickname;

    /**  Отзыв об игре  **/
    ReviewManager reviewManager;

    private void Awake()
    {
      
        //Инициализация уровня
        if (!PlayerPrefs.HasKey("CurrentLevel"))
        {
            // Runs in Awake so that CurrentLevel exists before any Start reads it, including
            // LevelManager's.
            PlayerPrefs.SetInt("CurrentLevel", 1);
        }

        // Resets time scale, which the game scene may have left changed, for example at 0 after a
        // pause.
        Time.timeScale = 1f;
    }

    private void Start()
    {
        if (PlayerPrefs.HasKey("Nickname"))
        {
            TextNickname.text = PlayerPrefs.GetString("Nickname");
        }

        // Подстановка уровня
        TextLevelNumber.text = PlayerPrefs.GetInt("CurrentLevel").ToString();


        // The review request fires only at exactly level 10, and again on every menu load while
        // the level stays 10.
        if (PlayerPrefs.GetInt("CurrentLevel") == 10)
        {
            reviewManager = new ReviewManager();
            StartCoroutine("ReviewInfo");
        }
        
    }

    // В методах EndEdit компонента
    public void EnterNameFieldValueChanged(string value)
    {
        // Устанавливаем значение
        PlayerPrefs.SetString("Nickname", value);

        // Calling Start again refreshes the nickname text, and at level 10 it also repeats the
        // review request.
        Start();
    }

  

    #region OptionsOfReview

    IEnumerator ReviewInfo()
    {
        //делает запрос на оповещение информации о просмотре
        var requestFlowOperation = reviewManager.RequestReviewFlow();

        // ждет завершения операции
        yield return requestFlowOperation;

        //присвоение информации, которую API предоставляет в  PlayReviewInfo , если есть ошибки- то выводится информация об ошибке в логах
        if (requestFlowOperation.Error != ReviewErrorCode.NoError)
        {
            Debug.Log(requestFlowOperation.Error.ToString());
            // On error the review flow is dropped silently apart from the log.
            yield break;
        }

        // получает ответ от отзыва
        PlayReviewInfo playReviewInfo = requestFlowOperation.GetResult();

        // отредактированная начальная корутина( для запуска окна отзыва)
        StartCoroutine(StartReview(playReviewInfo));

    }

    IEnumerator StartReview(PlayReviewInfo playReviewInfo)
    {

        //asynchronous handle the user interaction flow
        var launchFlowOperation = reviewManager.LaunchReviewFlow(playReviewInfo);
        yield return launchFlowOperation;

        //показывает ошибку в логах, если возникает
        if (launchFlowOperation.Error != ReviewErrorCode.NoError)
        {
            Debug.Log(launchFlowOperation.Error.ToString());
            yield break;
        }

    }

    #endregion
}
