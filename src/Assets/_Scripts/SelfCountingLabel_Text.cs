/*
 * Counts a Text label up from zero to a target value over countTime seconds, showing the prefix
 * before a formatted number and optionally punching its scale once.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using AssemblyCSharp;

public class SelfCountingLabel_Text : MonoBehaviour
{
    public string prefix = "+";
    public float countTime = 0.5f;
    public float scalePunch = 1.2f;

    private Text txtValue;
    private double currentValue;
    private double totalValue;
    private bool longFormat;
    private bool counting;

    public void AssignValueFromZero(double _value, bool _needPunch, bool _longFormat)
    {
        if (txtValue == null)
        {
            txtValue = GetComponent<Text>();
        }

        longFormat = _longFormat;
        currentValue = 0;
        totalValue = _value;
        // A target of zero shows the prefix and zero at once and never starts counting.
        counting = totalValue != 0;
        ShowValue();

        if (_needPunch && !LeanTween.isTweening(gameObject))
        {
            LeanTween.scale(gameObject, new Vector3(scalePunch, scalePunch, scalePunch), countTime).setEase(LeanTweenType.punch);
        }
    }

    void Update()
    {
        if (!counting)
        {
            return;
        }

        // Each frame adds that frame's share of the total: 100 over 0.5 seconds at 0.1 seconds a
        // frame adds 20, ending on the fifth frame. Comparing absolute values lets negative totals
        // finish too.
        currentValue += totalValue * Time.deltaTime / countTime;
        if (Math.Abs(currentValue) >= Math.Abs(totalValue))
        {
            currentValue = totalValue;
            counting = false;
        }
        ShowValue();
    }

    private void ShowValue()
    {
        string num = longFormat ? FormatUtils.FormatLongCostNoSign(currentValue) : FormatUtils.FormatDPS(currentValue);
        txtValue.text = prefix + num;
    }
}
