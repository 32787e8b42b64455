/*
 * Plays an airdrop crate's animator triggers and spawns or releases its Addressables effect
 * prefabs as children of this transform, each on a timer. FxSmokeDelay runs first and AirDropOpen
 * later; the open step releases the smoke, and Hide releases the other effects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AddressableAssets;

public class AirdropModel : MonoBehaviour
{
    public Animator animator;
    public Transform Content;
    private GameObject fx_airdrop_watersplash;
    private GameObject fx_airdrop_wateridle;
    private GameObject fx_airdrop_smoke;
    private GameObject fx_airdrop_packageopen;

    public void SetTrigger(string name)
    {
        animator.SetTrigger(name);
    }

    /// <summary>
    /// The smoke chain and the Idle timer start together and run independently.
    /// </summary>
    public void FxSmokeDelay(float airDropFxSmokeDelay, float airDropPackIdleDelay)
    {
        SmokeDelay(airDropFxSmokeDelay);
        StartCoroutine(PackIdleDelay(airDropPackIdleDelay));
    }

    /// <summary>
    /// The two water effects load one after another before the wait begins, so smoke appears after
    /// their load time plus the delay.
    /// </summary>
    private async void SmokeDelay(float airDropFxSmokeDelay)
    {
        fx_airdrop_watersplash = await Addressables.InstantiateAsync("fx_airdrop_watersplash", transform).Task;
        fx_airdrop_wateridle = await Addressables.InstantiateAsync("fx_airdrop_wateridle", transform).Task;
        await new WaitForSeconds(airDropFxSmokeDelay);
        fx_airdrop_smoke = await Addressables.InstantiateAsync("fx_airdrop_smoke", transform).Task;
    }
    
    private IEnumerator PackIdleDelay(float airDropPackIdleDelay)
    {
        yield return new WaitForSeconds(airDropPackIdleDelay);
        SetTrigger("Idle");
    }

    public void AirDropOpen(float airDropOpenDelay, float airDropPackVanishDelay)
    {
        SetTrigger("Open");
        // Smoke is released only if its load had finished by the time the crate opens.
        if (fx_airdrop_smoke != null)   
            Addressables.ReleaseInstance(fx_airdrop_smoke);
        DropOpenDelay(airDropOpenDelay);
        StartCoroutine(Hide(airDropPackVanishDelay));
    }
    
    private async void DropOpenDelay(float airDropOpenDelay)
    {
        await new WaitForSeconds(airDropOpenDelay);
        fx_airdrop_packageopen = await Addressables.InstantiateAsync("fx_airdrop_packageopen", transform).Task;
    }

    private IEnumerator Hide(float airDropPackVanishDelay)
    {
        yield return new WaitForSeconds(airDropPackVanishDelay);
        // The releases below still run, since this coroutine has no further yield after
        // deactivation.
        gameObject.SetActive(false);
        // Unity's bool conversion also treats a destroyed object as absent.
        if (fx_airdrop_packageopen)
        {
            Addressables.ReleaseInstance(fx_airdrop_packageopen);
        }

        if (fx_airdrop_watersplash)
        {
            Addressables.ReleaseInstance(fx_airdrop_watersplash);
        }

        if (fx_airdrop_wateridle)
        {
            Addressables.ReleaseInstance(fx_airdrop_wateridle);
        }
    }
}
