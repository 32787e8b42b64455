/*
 * Drives a battery display made of a token count label, a row of light objects lit in proportion
 * to a fraction, and low-battery markers that take the label's place.
 */
using TMPro;
using Unity.Mathematics;
using UnityEngine;

public class EventWashingBatteryLevel : MonoBehaviour
{
    public TMP_Text txt_battery_num;

    public GameObject[] m_Lowbatterys;

    public GameObject[] m_Lights;

    public void UpdateToken(int token)
    {
        txt_battery_num.text = "x" + token.ToString();
    }

    public void SetPercentage(float percentage)
    {
        int lightNum = m_Lights.Length;
        float oneLightIntervalPercent = 1f / lightNum;

        // Any positive fraction lights at least one light. With five lights the step is 0.2, so
        // 0.5 gives floor(2.5) + 1 = 3 lit, and 1.0 gives 6, which the loop caps at all five.
        int lightCount = percentage > 0
            ? (int)math.floor(percentage / oneLightIntervalPercent) + 1
            : 0;

        for (int i = 0; i < lightNum; i++)
        {
            GameObject light = m_Lights[i];

            if (i < lightCount)
            {
                // The activeSelf checks skip SetActive calls when the object already has the
                // wanted state.
                if (!light.activeSelf)
                {
                    light.SetActive(true);
                }
            }
            else
            {
                if (light.activeSelf)
                {
                    light.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Shows every low-battery marker and hides the count label; SetEnergyEnough reverses both.
    /// </summary>
    public void SetEnergyShortage()
    {
        int lowBatteryNum = m_Lowbatterys.Length;
        for (int i = 0; i < lowBatteryNum; i++)
        {
            if (!m_Lowbatterys[i].activeSelf)
            {
                m_Lowbatterys[i].SetActive(true);
            }
        }
        if (txt_battery_num.gameObject.activeSelf)
        {
            txt_battery_num.gameObject.SetActive(false);
        }
    }
    public void SetEnergyEnough()
    {
        int lowBatteryNum = m_Lowbatterys.Length;
        for (int i = 0; i < lowBatteryNum; i++)
        {
            if (m_Lowbatterys[i].activeSelf)
            {
                m_Lowbatterys[i].SetActive(false);

            }
        }
        if (!txt_battery_num.gameObject.activeSelf)
        {
            txt_battery_num.gameObject.SetActive(true);
        }
    }
}
