using asap.core;
using UniRx;
using UnityEngine;

/// <summary>
/// Base of the game's panels. The panel that started last is the current one: its name
/// (panelName) is the key under which UIService keeps the sprites loaded for it, and they are
/// released when the panel is destroyed. A panel that sets oldPanelName before base.Start hands
/// the current name back to that panel when it closes. Subscriptions added to disposables end when
/// the panel is destroyed.
/// </summary>
public class BasePanel : MonoBehaviour
{
    public static string panelName;

    public static string PanelName => panelName;

    protected string oldPanelName;

    protected readonly CompositeDisposable disposables = new CompositeDisposable();

    private string ownName;

    protected virtual void Start()
    {
        ownName = GetType().Name;
        panelName = ownName;
    }

    protected virtual void OnDestroy()
    {
        disposables.Dispose();
        if (string.IsNullOrEmpty(ownName))
            return;
        GContext.container.Resolve<IUIService>()?.ReleaseSpriteDic(ownName);
        if (!string.IsNullOrEmpty(oldPanelName) && panelName == ownName)
            panelName = oldPanelName;
    }
}
