/*
 * Shows a fish model as a UI icon by rendering it through a dedicated camera into a RenderTexture
 * sized to a RawImage. SetData creates the texture, loads the fish prefab through Addressables,
 * places an instance under avatar using the config's tank pose, and points both camera and image
 * at the texture. OnDisable undoes every piece of that state it finds set.
 */
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;

public class FishIconRT : MonoBehaviour
{
    RenderTexture rt;
    public Camera rtCamera;
    public Transform avatar;
    GameObject goPrefab;
    GameObject fishInstance;
    public int fieldOfView = 60;
    public int fishPosZ = 20;
    private void Start()
    {
        // Divides by the world X scale to bring the rig toward unit world scale; for example, a
        // lossy scale of 2 gives a local scale of 0.5.
        transform.localScale = Vector3.one / transform.lossyScale.x;
    }
    public async void SetData(RawImage rawImage, cfg.FishData fishData)
    {
        RectTransform rectTransform = rawImage.GetComponent<RectTransform>();
        rt = new RenderTexture((int)rectTransform.rect.width, (int)rectTransform.rect.height, 24, RenderTextureFormat.Default);
        GameObject goPrefab = await Addressables.LoadAssetAsync<GameObject>(fishData.Fbx).Task;
        this.goPrefab = goPrefab;
        // OnDisable can run during the await and clear rt; the loaded prefab is then released
        // instead of shown.
        if (rt == null)
        {
            Addressables.Release(goPrefab);
            return;
        }
        if (goPrefab != null)
        {
            rtCamera.fieldOfView = fieldOfView;
            rtCamera.enabled = true;
            // The Z offset pushes the fish away from the camera; a TankPosition Z of 1 with
            // fishPosZ 20 gives 21.
            Vector3 v3Pos = new Vector3(fishData.TankPosition[0], fishData.TankPosition[1], fishData.TankPosition[2] + fishPosZ);
            var go = GameObject.Instantiate(goPrefab, avatar);
            fishInstance = go;
            go.GetComponent<Fish>().animator.transform.localPosition = Vector3.zero;
            go.transform.rotation = Quaternion.Euler(fishData.TankRotation[0], fishData.TankRotation[1], fishData.TankRotation[2]);
            go.transform.localScale = Vector3.one * fishData.TankScale;
            go.transform.localPosition = v3Pos;
            rtCamera.targetTexture = rt;
            rawImage.texture = rt;
            // Draws one frame into the texture right away, without waiting for the normal render
            // loop.
            rtCamera.Render();
        }
        else
        {
            rtCamera.enabled = false;
        }
    }
    private void OnDisable()
    {
        // Detaching the camera first stops it from drawing into the texture that is about to be
        // released.
        rtCamera.targetTexture = null;
        if (rt != null)
        {
            rt.Release();
            Destroy(rt);
            rt = null;
        }
        if (fishInstance != null)
        {
            Destroy(fishInstance);
            fishInstance = null;
        }
        if (goPrefab != null)
        {
            Addressables.Release(goPrefab);
            goPrefab = null;
        }
    }
}
