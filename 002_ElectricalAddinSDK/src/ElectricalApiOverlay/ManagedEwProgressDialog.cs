/*
 * Wraps the host application's progress dialog COM object so that add-in code can drive it and
 * release it at a known point. The constructor gets the dialog from the application object held in
 * the service container. Every interface member then forwards to that dialog, and bool overloads
 * are added that map true to 1 and false to 0. Each forwarder uses a null-conditional call, so if
 * the dialog was never obtained or has been released, calls do nothing and return 0, an empty
 * title, null or EW_CANNOT_INITIALIZE. Dispose hides the dialog and releases the COM reference
 * once.
 */
using System;

namespace ElectricalAddinSDK.ElectricalApiOverlay;
public sealed class ManagedEwProgressDialog : IDisposable, EwAPI.IEwDialogProgressX
{
    #region Implements of IDispose's Pattern
    private EwAPI.EwDialogProgressX ewDialogProgressX;
    private bool disposedValue = false;
    public ManagedEwProgressDialog()
    {
        // An EwApplicationX must be registered in the service container. A failing error code is
        // only logged, not thrown, and the log call is skipped if no logger is registered.
        ewDialogProgressX = ElectricalAddinSDK.General.ServiceContainer.Get<EwAPI.EwApplicationX>()
            .getEwDialogProgress(out var errorCode);
        if (errorCode != EwAPI.EwErrorCode.EW_NO_ERROR)
        {
            ElectricalAddinSDK.General.ServiceContainer.Get<NLog.Logger>()?.Error($"Fail to create progress dialog with error code: '{errorCode}'.");
        }
    }
    public void Dispose(bool disposing)
    {
        // The flag makes a second Dispose call skip the hide-and-release steps.
        if (!disposedValue)
        {
            if (ewDialogProgressX is not null)
            {
                // The dialog is hidden before its reference is released, and the field is then set
                // to null so that every later forwarder does nothing.
                ewDialogProgressX.show(0);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(ewDialogProgressX);
                ewDialogProgressX = null;
            }
            this.disposedValue = true;
        }
    }

    ~ManagedEwProgressDialog()
    {
        this.Dispose(disposing: false);
    }

    public void Dispose()
    {
        this.Dispose(disposing: true);
        // The COM reference has already been released, so the finalizer has nothing left to do.
        GC.SuppressFinalize(this);
    }
    #endregion

    #region Implements of EwAPI.IEwDialogProgressX
    public void Show(bool bShow)
        => ewDialogProgressX?.show(bShow ? 1 : 0);
    public void show(int bShow)
        => ewDialogProgressX?.show(bShow);
    public void SetCancelEnable(bool bEnable)
        => ewDialogProgressX?.setCancelEnable(bEnable ? 1 : 0);
    public void setCancelEnable(int bEnable)
        => ewDialogProgressX?.setCancelEnable(bEnable);
    public void setCancelText(string strMsg)
        => ewDialogProgressX?.setCancelText(strMsg);

    public void setStop(int bStop)
        => ewDialogProgressX?.setStop(bStop);

    public int getStop()
        => ewDialogProgressX?.getStop() ?? 0;

    public void SetSnake(bool bSnake)
        => ewDialogProgressX?.setSnake(bSnake ? 1 : 0);

    public void setSnake(int bSnake)
        => ewDialogProgressX?.setSnake(bSnake);

    public void setMessage(string strMsg)
        => ewDialogProgressX?.setMessage(strMsg);

    public void setRange(int lower, int upper)
        => ewDialogProgressX?.setRange(lower, upper);

    public void setStep(int nStep)
        => ewDialogProgressX?.setStep(nStep);

    public int setPos(int nPos)
        => ewDialogProgressX?.setPos(nPos) ?? 0;

    public int stepIt()
        => ewDialogProgressX?.stepIt() ?? 0;

    /// <summary>
    /// These Second members mirror the first-bar members but act on the dialog's second progress
    /// bar.
    /// </summary>
    public void ShowSecond(bool bShow)
        => ewDialogProgressX?.showSecond(bShow ? 1 : 0);

    public void showSecond(int bShow)
        => ewDialogProgressX?.showSecond(bShow);

    public void SetSecondSnake(bool bSnake)
        => ewDialogProgressX?.setSecondSnake(bSnake ? 1 : 0);

    public void setSecondSnake(int bSnake)
        => ewDialogProgressX?.setSecondSnake(bSnake);

    public void setSecondMessage(string strMsg)
        => ewDialogProgressX?.setSecondMessage(strMsg);

    public void setSecondRange(int lower, int upper)
        => ewDialogProgressX?.setSecondRange(lower, upper);

    public void setSecondStep(int nStep)
        => ewDialogProgressX?.setSecondStep(nStep);

    public int setSecondPos(int nPos)
        => ewDialogProgressX?.setSecondPos(nPos) ?? 0;

    public int stepItSecond()
        => ewDialogProgressX?.stepItSecond() ?? 0;

    public EwAPI.EwErrorCode setTitle(string strTitle)
        => ewDialogProgressX?.setTitle(strTitle) ?? EwAPI.EwErrorCode.EW_CANNOT_INITIALIZE;

    public string getTitle(out EwAPI.EwErrorCode errorCode)
    {
        // The out value is set first so that, when no dialog is held, the caller gets
        // EW_CANNOT_INITIALIZE together with the empty-string fallback.
        errorCode = EwAPI.EwErrorCode.EW_CANNOT_INITIALIZE;
        return ewDialogProgressX?.getTitle(out errorCode) ?? "";
    }
    public EwAPI.EwProgressX getFirstProgress(out EwAPI.EwErrorCode errorCode)
    {
        errorCode = EwAPI.EwErrorCode.EW_CANNOT_INITIALIZE;
        return ewDialogProgressX?.getFirstProgress(out errorCode);
    }
    public EwAPI.EwProgressX getSecondProgress(out EwAPI.EwErrorCode errorCode)
    {
        errorCode = EwAPI.EwErrorCode.EW_CANNOT_INITIALIZE;
        return ewDialogProgressX?.getSecondProgress(out errorCode);
    }
    #endregion
}
