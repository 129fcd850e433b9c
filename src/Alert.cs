/*
 * Shows a text message in a panel that is animated through Animator parameters. Start caches the
 * Animator, so ShowAlert must not run before Start.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Animator))]
public class Alert : MonoBehaviour
{
    private Animator animator;
    private bool isOpened;

    [SerializeField] private Text textMessageComponent;
    void Start()
    {
        animator = GetComponent<Animator>();
    }

    public void ShowAlert(string textMessage)
    {
        // If the panel is already open, HideAlert runs first, so the Hide trigger and the tutorial
        // step-7 check fire before the new Show.
        if (isOpened)
            HideAlert();

        textMessageComponent.text = textMessage;

        animator.SetTrigger("Show");
        animator.SetBool("IsOpened", true);
        isOpened = true;
    }

    public void HideAlert()
    {
        animator.SetTrigger("Hide");
        animator.SetBool("IsOpened", false);
        isOpened = false;

        TutorialManager.current.CheckOnShow(7);
    }
}
