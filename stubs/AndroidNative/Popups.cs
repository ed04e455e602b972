// Stand-in for Stan's Assets Android Native: the native message and dialog popups, shown through Device.NativeDialog. Part of stubs/, see README.md.
using System;
using Device;

public enum AndroidDialogResult
{
    YES,
    NO
}

/// <summary>A native message with one button; OnComplete is raised in the frame after the host presses it.</summary>
public class AndroidMessage
{
    public event Action OnComplete;

    public static AndroidMessage Create(string title, string message, string ok)
    {
        AndroidMessage popup = new AndroidMessage();
        NativeDialog.Show(title, message, new[] { ok }, 0, (button, fields) => Frames.Next(popup.Complete));
        return popup;
    }

    void Complete()
    {
        if (OnComplete != null)
        {
            OnComplete();
        }
    }
}

/// <summary>A native dialog with a yes and a no button; OnComplete is raised in the frame after the host presses one.</summary>
public class AndroidDialog
{
    public event Action<AndroidDialogResult> OnComplete;

    public static AndroidDialog Create(string title, string message, string yes, string no)
    {
        AndroidDialog popup = new AndroidDialog();
        NativeDialog.Show(title, message, new[] { yes, no }, 0, (button, fields) =>
        {
            AndroidDialogResult result = button == yes ? AndroidDialogResult.YES : AndroidDialogResult.NO;
            Frames.Next(() => popup.Complete(result));
        });
        return popup;
    }

    void Complete(AndroidDialogResult result)
    {
        if (OnComplete != null)
        {
            OnComplete(result);
        }
    }
}
