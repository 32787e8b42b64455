/*
 * Shows an airdrop reward in two stages. Init starts a coroutine that reveals the "root" object
 * after a delay and stores the claim callback. ShowClaim reveals the "receive" section, whose
 * green button calls that callback.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class AirdropRewardPanel : MonoBehaviour
{
    private Action OnClickClaim;
    private Button btnClaim;
    private GameObject title;
    private GameObject receive;

    private void Awake()
    {
        this.title = base.transform.Find("root").gameObject;
        this.receive = base.transform.Find("receive").gameObject;
        this.btnClaim = base.transform.Find("receive/btn_play/btn_green").GetComponent<Button>();
    }

    private void Start()
    {
        this.btnClaim.onClick.AddListener(this.OnClickClaimButton);
    }

    public void Init(float airDropTitleDelay, Action onCloseClaim)
    {
        // Until Init stores the callback, it is null, and a claim click does nothing because of
        // the null-conditional invoke.
        base.StartCoroutine(this.ShowTitle(airDropTitleDelay));
        this.OnClickClaim = onCloseClaim;
    }

    private void OnClickClaimButton()
    {
        this.OnClickClaim?.Invoke();
    }

    public void ShowClaim()
    {
        this.receive.SetActive(true);
    }

    private IEnumerator ShowTitle(float airDropTitleDelay)
    {
        yield return new WaitForSeconds(airDropTitleDelay);
        this.title.SetActive(true);
    }
}
