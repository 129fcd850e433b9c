using UnityEngine;

// Скрипт нужен для вывода обучения в меню
public class TutorialManager : MonoBehaviour
{
    // Тригер который дает пользователю возможность зайти в игру
    [SerializeField] GameObject canvas;
    
    //  Массив всплывающих подсказок | Важно порядок
    public GameObject[] popUps;

    // Индекс попАпа
    int popUpIndex;

    public static TutorialManager current;


    private void Awake()
    {
        current = this;

        // Чтобы скрипт не уничтожался с загрузкой уровня
        DontDestroyOnLoad(this);
    }

    private void Start()
    {
        // Удаляем ключ какой закрыл игрок
        PlayerPrefs.DeleteKey("TutorialIndex");

        // Закрываем все всплывашки
        CloseAllWindow();
    }

    // Закрыть все всплывашки
    private void CloseAllWindow()
    {
        foreach(var popUp in popUps)
        {
            popUp.SetActive(false);
        }
    }


    // Если подходит условие то показываем
    public void CheckOnShow(int index)
    {
        // Re-reads the saved index, since other screens move the tutorial forward through
        // PlayerPrefs.
        popUpIndex = PlayerPrefs.GetInt("TutorialIndex");

        if(index == popUpIndex)
        {
            ShowPopUp();
        }
    }


    #region SomePopUp

    // Закрыть подсказку
    public void HidePopUp()
    {
        // Indexes popUps without a bounds check, so popUpIndex must stay below popUps.Length.
        popUps[popUpIndex].SetActive(false);
        canvas.SetActive(false);

        // Для след. всплывашки
        popUpIndex++;

        // Сохраняем индекс подсказки
        PlayerPrefs.SetInt("TutorialIndex", popUpIndex);
    }

    // Открыть подсказку | Для наследования
    public void ShowPopUp()
    {
        // Канвас
        canvas.SetActive(true);

        // Подсказка 
        popUps[popUpIndex].SetActive(true);
    }

    // Закрыть подсказку и открыть новую
    public void ShowNextPopUp()
    {
        // Закрываем
        popUps[popUpIndex].SetActive(false);
        // The canvas is hidden and then shown again by ShowPopUp, so its final state is active.
        canvas.SetActive(false);

        // Для след. всплывашки
        popUpIndex++;

        // Сохраняем индекс подсказки
        PlayerPrefs.SetInt("TutorialIndex", popUpIndex);

        // Открываем след.
        ShowPopUp();
    }

    #endregion


    // Узнать сейчас какая подсказка | Для унаследования
    public int GetIndex()
    {
        return PlayerPrefs.GetInt("TutorialIndex");
    }


    // Проверка пользователя на скролл в army | Наследуется на скроллинге при открытии меню army
    public void CheckTutorialOnScroll()
    {
        // Если сейчас идет 4го обучения
        if(current.GetIndex() == 4)
        {
            current.ShowNextPopUp();
        }
    }


}
