// Stand-in for Prime31 Etcetera for Android: native alerts and prompts through Device.NativeDialog, the composers printed. Part of stubs/, see README.md.
using System;
using Device;

/// <summary>
/// The plugin's calls. An alert or a prompt shows through Device.NativeDialog; the host's answer raises
/// EtceteraAndroidManager's events in the next frame, as the native side's UnitySendMessage does. A prompt's
/// field holds its prompt text until the host types into it. The email and SMS composers are there (as on a
/// phone that has them) and print what they would send.
/// </summary>
public static class EtceteraAndroid
{
    public static void initTTS()
    {
        Print("initTTS()");
    }

    public static void setAlertDialogTheme(int theme)
    {
        Print("setAlertDialogTheme(" + theme + ")");
    }

    public static void showAlert(string title, string message, string positiveButton)
    {
        NativeDialog.Show(title, message, new[] { positiveButton }, 0, (button, fields) => Frames.Next(() => EtceteraAndroidManager.alertButtonClicked(button)));
    }

    public static void showAlert(string title, string message, string positiveButton, string negativeButton)
    {
        NativeDialog.Show(title, message, new[] { positiveButton, negativeButton }, 0, (button, fields) => Frames.Next(() => EtceteraAndroidManager.alertButtonClicked(button)));
    }

    /// <summary>A one-field prompt: the positive button finishes it with the field's text, the negative one cancels it.</summary>
    public static void showAlertPrompt(string title, string message, string promptHintText, string promptText, string positiveButton, string negativeButton)
    {
        NativeDialog.Show(title, message + Field(1, promptHintText, promptText), new[] { positiveButton, negativeButton }, 1, (button, fields) =>
        {
            string text = Entered(fields[0], promptText);
            if (button == positiveButton)
            {
                Frames.Next(() => EtceteraAndroidManager.promptFinishedWithText(text));
            }
            else
            {
                Frames.Next(EtceteraAndroidManager.promptCancelled);
            }
        });
    }

    /// <summary>A two-field prompt: the positive button finishes it with both texts, the negative one cancels it.</summary>
    public static void showAlertPromptWithTwoFields(string title, string message, string promptHintTextOne, string promptTextOne, string promptHintTextTwo, string promptTextTwo, string positiveButton, string negativeButton)
    {
        NativeDialog.Show(title, message + Field(1, promptHintTextOne, promptTextOne) + Field(2, promptHintTextTwo, promptTextTwo), new[] { positiveButton, negativeButton }, 2, (button, fields) =>
        {
            string one = Entered(fields[0], promptTextOne);
            string two = Entered(fields[1], promptTextTwo);
            if (button == positiveButton)
            {
                Frames.Next(() => EtceteraAndroidManager.twoFieldPromptFinishedWithText(one, two));
            }
        });
    }

    public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML)
    {
        Print("email composer to " + toAddress + ", subject \"" + subject + "\"" + (isHTML ? " (HTML)" : "") + ": \"" + text + "\"");
    }

    public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML, string attachmentFilePath)
    {
        Print("email composer to " + toAddress + ", subject \"" + subject + "\"" + (isHTML ? " (HTML)" : "") + ", attachment " + attachmentFilePath + ": \"" + text + "\"");
    }

    public static bool isSMSComposerAvailable()
    {
        return true;
    }

    public static void showSMSComposer(string body)
    {
        Print("SMS composer: \"" + body + "\"");
    }

    public static void showSMSComposer(string body, string[] recipients)
    {
        Print("SMS composer to " + string.Join(", ", recipients ?? new string[0]) + ": \"" + body + "\"");
    }

    // What the dialog line shows of a field: its hint and the text it holds.
    static string Field(int number, string hint, string text)
    {
        return " (field " + number + (string.IsNullOrEmpty(hint) ? "" : " \"" + hint + "\"") + (string.IsNullOrEmpty(text) ? "" : " holds \"" + text + "\"") + ")";
    }

    // A field the host typed nothing into keeps its prompt text.
    static string Entered(string typed, string promptText)
    {
        return string.IsNullOrEmpty(typed) ? promptText ?? "" : typed;
    }

    static void Print(string line)
    {
        Console.WriteLine("[Etcetera] " + line);
    }
}

/// <summary>The plugin's events, raised when the native side answers.</summary>
public static class EtceteraAndroidManager
{
    public static event Action<string> alertButtonClickedEvent;
#pragma warning disable CS0067 // raised when an alert is closed without a button, which Device.NativeDialog never does
    public static event Action alertCancelledEvent;
#pragma warning restore CS0067
    public static event Action<string> promptFinishedWithTextEvent;
    public static event Action promptCancelledEvent;
    public static event Action<string, string> twoFieldPromptFinishedWithTextEvent;

    internal static void alertButtonClicked(string positiveButton)
    {
        if (alertButtonClickedEvent != null)
        {
            alertButtonClickedEvent(positiveButton);
        }
    }

    internal static void promptFinishedWithText(string text)
    {
        if (promptFinishedWithTextEvent != null)
        {
            promptFinishedWithTextEvent(text);
        }
    }

    internal static void promptCancelled()
    {
        if (promptCancelledEvent != null)
        {
            promptCancelledEvent();
        }
    }

    internal static void twoFieldPromptFinishedWithText(string one, string two)
    {
        if (twoFieldPromptFinishedWithTextEvent != null)
        {
            twoFieldPromptFinishedWithTextEvent(one, two);
        }
    }
}
