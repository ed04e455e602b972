using System;
using UnityEngine;
using UnityEngine.UI;

namespace CoreUi
{
    /// <summary>
    /// The game's question popup: a message, a yes button and (if asked) a no button; a button closes it and
    /// then does its action.
    /// </summary>
    public class QuestionPopUp : UiAnimation
    {
        private static QuestionPopUp instance;

        public static QuestionPopUp Instance
        {
            get { return instance; }
        }

        public Text messageText;
        public Button yesButton;
        public Button noButton;
        public Text yesButtonText;
        public Text noButtonText;

        private Action yesAction;
        private Action noAction;

        protected override void Awake()
        {
            instance = this;
            yesButton.onClick.AddListener(YesClicked);
            noButton.onClick.AddListener(NoClicked);
            base.Awake();
        }

        public void Show(string message, Action yes, Action no, TextAnchor alignment, string yesText, string noText, bool showNoButton)
        {
            messageText.text = message;
            messageText.alignment = alignment;
            yesButtonText.text = yesText;
            noButtonText.text = noText;
            noButton.gameObject.SetActive(showNoButton);
            yesAction = yes;
            noAction = no;
            Show();
        }

        private void YesClicked()
        {
            Hide();
            if (yesAction != null)
            {
                yesAction();
            }
        }

        private void NoClicked()
        {
            Hide();
            if (noAction != null)
            {
                noAction();
            }
        }
    }
}
