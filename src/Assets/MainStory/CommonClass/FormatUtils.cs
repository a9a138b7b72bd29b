/*
 * Turns game numbers into display strings: clock-style times, fixed-decimal values and large
 * numbers shortened with tier suffixes. FormatUtils is a set of static helpers, most of which pass
 * the value to a SciValueFormat method, some adding a "$" or "x" prefix. SciValueFormat keeps two
 * static tier tables keyed from 1 upward, filled by InitSciValueMap. Each formatter walks a table
 * in key order and divides by the first tier whose value times 1000 exceeds the input.
 * InitSciValueMap has to run before large values are formatted; otherwise the tables are empty and
 * those values fall straight to scientific notation.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
	public class FormatUtils
	{
		public FormatUtils ()
		{
		
		}

		/// <summary>
		/// Under one hour the result is mm:ss from TimeInMin. Otherwise the hours are split off and
		/// the remainder is shown as hh:mm:ss, e.g. 3725 s gives 1 h and a remainder of 125, so
		/// "01:02:05". Beyond 24 hours only a rounded-up day count plus "a" is returned, e.g. 90000
		/// s is 25 h, so "2a". Exactly 24 hours still prints "24:00:00".
		/// </summary>
		public static string TimeInMinHour(double value)
		{
			if(value < 3600){
				return TimeInMin(value);
			}

			int timeHour = Mathf.FloorToInt((float)(value/3600));

			// Keeps only the seconds inside the current hour; the int cast below then drops any
			// fraction of a second.
			value = value % 3600;
			
			int seconds = (int)value;
			int secondR = seconds%60;
			int minutes = seconds/60;
			string secondText;
			string minuteText;
			string hourText;

			if(minutes < 10){
				minuteText = "0" + minutes;
			}else{
				minuteText = "" + minutes;
			}
			if(secondR <10){
				secondText = "0" + secondR;
			}else{
				secondText = "" + secondR;
			}
			if(timeHour>24){
				return Mathf.CeilToInt(timeHour/24f) +"a";
			}
			if(timeHour < 10){
				hourText = "0" + timeHour;
			}else{
				hourText = "" + timeHour;
			}
			return hourText + ":" + minuteText + ":" + secondText;
		}
		
		/// <summary>
		/// Truncates to whole seconds and pads minutes and seconds to two digits. Minutes are not
		/// capped, so 3599 gives "59:59" and 7200 gives "120:00".
		/// </summary>
		public static string TimeInMin(double value)
		{
			int seconds = (int)value;
			int secondR = seconds%60;
			int minutes = seconds/60;
			string secondText;
			string minuteText;
			
			if(minutes < 10){
				minuteText = "0" + minutes;
			}else{
				minuteText = "" + minutes;
			}
			if(secondR <10){
				secondText = "0" + secondR;
			}else{
				secondText = "" + secondR;
			}
			
			return minuteText + ":" + secondText;
		}
		
		public static string FormatTimeInSSss(double time)
		{
			// Always two decimal places, e.g. 3.14159 gives "3.14".
			return time.ToString("0.00");
		}
		
		public static string FormatSkillPower(double value)
		{
			// The cast truncates toward zero, so 9.99 gives "9".
			return ((int)value).ToString();
		}
		
		public static string FormatDPS(double value)
		{
			return SciValueFormat.FormatValue(value);
		}
		
		public static string FormatDMG(double value)
		{
			return SciValueFormat.FormatValueDecimal(value);
		}
		
        //
        public static string FormatNoDecimal(double value)
        {
            // Magnitudes under 100000 are rounded to a whole number. Larger ones are shown in
            // thousands with at most one decimal, e.g. 123456 gives "123.5k", and millions stay in
            // k as well (2500000 gives "2500k").
            if (Math.Abs(value) < 100000)
            {
                return value.ToString("0.");
            }
            return (value / 1000.0).ToString("0.#") + "k";
        }
        //
        public static string FormatNoDecimalPercent(double value)
        {
            // Rounds to a whole number and appends a percent sign without scaling, so 45.6 gives
            // "46%".
            return value.ToString("0.") + "%";
        }
        //
		
		public static string FormatHP(double value)
		{
			return SciValueFormat.FormatValue(value);
		}
		
		public static string FormatCostNoSign(double value)
		{
			return SciValueFormat.FormatShortValue(value);
		}
      
		
		public static string FormatOneDecimal(double value)
		{
			return SciValueFormat.FormatOneDecimal(value);
		}
		
		public static string FormatTwoDecimal(double value)
		{
			return SciValueFormat.FormatTwoDecimal(value);
		}
		
		public static string FormatPickCoin(double value)
		{
			return SciValueFormat.FormatPickCoin(value);
		}
		
		public static string FormatLongCostNoSign(double value)
		{
			return SciValueFormat.FormatLongValue(value);
		}
		
		public static string FormatCoinsForRank(double value)
		{
			// Goes through the localized rank tiers in FormatTwoDecimalForRank and then prefixes a
			// dollar sign.
			return "$"+SciValueFormat.FormatTwoDecimalForRank(value);
		}
		
		public static string FormatCoins(double value)
		{
			return "$"+SciValueFormat.FormatLongValue(value);
		}
		
		public static string FormatKilledEnemy(double value)
		{
			return "x"+SciValueFormat.FormatValue(value);
		}
	}
	
	/// <summary>
	/// Each method handles small values with plain formatting, then tries tiers 1, 2, 3 and so on.
	/// The first tier whose value times 1000 exceeds the input is used, so the shown number stays
	/// below 1000 before its suffix.
	/// </summary>
	public static class SciValueFormat
	{
        /// <summary>
        /// Pairs a divisor with its suffix, keyed by consecutive integers from 1. The formatters
        /// index it by 1..Count, so the keys must stay contiguous.
        /// </summary>
        private static Dictionary<int,KeyValuePair<double,string>> rangeMap = new Dictionary<int, KeyValuePair<double, string>>();
        /// <summary>
        /// Same divisors as rangeMap, but tiers 2 to 4 take their suffixes from GameText. Only
        /// FormatTwoDecimalForRank reads this table.
        /// </summary>
        private static Dictionary<int,KeyValuePair<double,string>> rangeLongMap = new Dictionary<int, KeyValuePair<double, string>>();

		//
		public static void InitSciValueMap(){
			//
			addRangeMapVal(1, 1000.0, "k" );
			addRangeMapVal(2, 1000000.0, "m" );
			addRangeMapVal(3, 1000000000.0, "B" );
			addRangeMapVal(4, 1000000000000.0, "T" );
			//
			addRangeLongMapVal(1, 1000.0, "k" );
            // GameText must already be loaded, because these suffixes are read from its langMap at
            // the moment this runs.
            addRangeLongMapVal(2, 1000000.0, GameText.getInstance().langMap[103000]);
            addRangeLongMapVal(3, 1000000000.0, GameText.getInstance().langMap[103001]);
            addRangeLongMapVal(4, 1000000000000.0, GameText.getInstance().langMap[103002]);
			//
			string _EnglishUppercase= "ABCDEFGHIJKLMNOPQRSTUVWXYZ" ;
			string _EnglishLowercase= _EnglishUppercase.ToLower();
			// Tiers 5 to 30 use a doubled lowercase letter, "aa" to "zz". Each is 1000 times the
			// previous one, so tier 5 is 1e15 and tier 30 is 1e90.
			for(int t=1;t<=26;t++){
				//
				string _SingleWord = _EnglishLowercase.Substring(t-1,1);
				addRangeMapVal(4+t, 1000000000000.0*Math.Pow(1000,t), _SingleWord+_SingleWord );
				addRangeLongMapVal(4+t, 1000000000000.0*Math.Pow(1000,t), _SingleWord+_SingleWord );	
			}
			//
		}
		//
		public static void addRangeMapVal(int _key , double _val , string _str ){
			KeyValuePair<double,string> _KeyVal;
			// Adds or replaces the entry for _key. Calling InitSciValueMap a second time therefore
			// overwrites tiers instead of throwing on duplicate keys.
			if (rangeMap.TryGetValue(_key, out _KeyVal))
			{
				rangeMap[_key] =  new KeyValuePair<double,string>(_val,_str);
			}else{
				rangeMap.Add(_key, new KeyValuePair<double,string>(_val,_str));
			}
		}
		public static void addRangeLongMapVal(int _key , double _val , string _str ){
			KeyValuePair<double,string> _KeyVal;
			// Same add-or-replace rule as addRangeMapVal, applied to rangeLongMap.
			if (rangeLongMap.TryGetValue(_key, out _KeyVal))
			{
				rangeLongMap[_key] =  new KeyValuePair<double,string>(_val,_str);
			}else{
				rangeLongMap.Add(_key, new KeyValuePair<double,string>(_val,_str));
			}
		}
		//
		public static string FormatValue(double totalValue)
		{
            // Below 10000 the value is rounded to a whole number. For example, 1234567 fails tier
            // 1 (1000*1000 is not above it) and matches tier 2, so 1.234567 is shown as "1.23m".
            if (totalValue < 10000.0)
            {
				return totalValue.ToString("0.");
			}
			for(int t=1;t<=rangeMap.Count;t++){
				//
				KeyValuePair<double,string> _KeyValue = rangeMap[t];
				if( (_KeyValue.Key*1000.0) > totalValue ){
					// The suffix is placed inside the custom format pattern rather than
					// concatenated afterward, so it is rendered through ToString's pattern
					// handling.
					return (totalValue/_KeyValue.Key).ToString("0.##"+_KeyValue.Value);
				}
			}

			// Reached only when no tier fits: 1e93 or more with the tables filled, or any value at
			// the threshold before InitSciValueMap has run. For example, 1.5e95 gives "1.5e+95".
			return totalValue.ToString("0.0##e+00");
		}
		//
		public static string FormatValueDecimal(double totalValue){
			//
            if (totalValue < 10000.0)
            {
				// Same tiers as FormatValue, except small values keep up to two decimals, e.g.
				// 12.3456 gives "12.35".
				return totalValue.ToString("0.##"); 
			}
			for(int t=1;t<=rangeMap.Count;t++){
				//
				KeyValuePair<double,string> _KeyValue = rangeMap[t];
				if( (_KeyValue.Key*1000.0) > totalValue ){
					return (totalValue/_KeyValue.Key).ToString("0.##"+_KeyValue.Value);
				}
			}

			return totalValue.ToString("0.0##e+00");
		}

		//
		public static string FormatLongValue(double totalValue)
		{
            // Uses a higher cut-off of 10,000,000 and group separators below it, e.g. 1234567
            // gives "1,234,567" under comma grouping. Above the cut-off the tier value always
            // shows two decimals, so 12345678 gives "12.35m".
            if (totalValue < 10000000.0)
            {
				return string.Format("{0:#,#0}" , totalValue );
			}
			for(int t=1;t<=rangeMap.Count;t++){
				//
				KeyValuePair<double,string> _KeyValue = rangeMap[t];
				if( (_KeyValue.Key*1000.0) > totalValue ){
					return string.Format("{0:#,##0.00}" , (totalValue/_KeyValue.Key)) + _KeyValue.Value;
				}
			}

			return totalValue.ToString("0.0##e+00");
		}
		
		public static string FormatShortValue(double totalValue)
		{
            // Same thresholds and patterns as FormatValue.
            if (totalValue < 10000.0)
            {
				return totalValue.ToString("0.");
			}
			for(int t=1;t<=rangeMap.Count;t++){
				//
				KeyValuePair<double,string> _KeyValue = rangeMap[t];
				if( (_KeyValue.Key*1000.0) > totalValue ){
					return (totalValue/_KeyValue.Key).ToString("0.##"+_KeyValue.Value);
				}
			}
			
			return totalValue.ToString("0.0##e+00");
		}
		//
		public static string FormatOneDecimal(double totalValue)
		{
            // Keeps at most one decimal, both below 10000 and in tier form, e.g. 15430 gives
            // "15.4k".
            if (totalValue < 10000.0)
            {
				return totalValue.ToString("0.#"); 
			}
			for(int t=1;t<=rangeMap.Count;t++){
				//
				KeyValuePair<double,string> _KeyValue = rangeMap[t];
				if( (_KeyValue.Key*1000.0) > totalValue ){
					return (totalValue/_KeyValue.Key).ToString("0.#"+_KeyValue.Value);
				}
			}
			return totalValue.ToString("0.0##e+00");
		}
		//
		public static string FormatTwoDecimal(double totalValue)
		{
            // Same thresholds and patterns as FormatValueDecimal.
            if (totalValue < 10000.0)
            {
				return totalValue.ToString("0.##"); 
			}
			for(int t=1;t<=rangeMap.Count;t++){
				//
				KeyValuePair<double,string> _KeyValue = rangeMap[t];
				if( (_KeyValue.Key*1000.0) > totalValue ){
					return (totalValue/_KeyValue.Key).ToString("0.##"+_KeyValue.Value);
				}
			}
			
			return totalValue.ToString("0.0##e+00");
		}
		//
		public static string FormatTwoDecimalForRank(double totalValue)
		{
            // Plain grouped integers below 1,000,000. Above that, tiers come from rangeLongMap and
            // a space separates number and suffix, e.g. 2500000 gives "2.5 " followed by the tier
            // 2 text.
            if (totalValue < 1000000.0)
            {
				return string.Format("{0:#,#0}" , totalValue );
			}
			for(int t=1;t<=rangeLongMap.Count;t++){
				//
				KeyValuePair<double,string> _KeyValue = rangeLongMap[t];
				if( (_KeyValue.Key*1000.0) > totalValue ){
					return (totalValue/_KeyValue.Key).ToString("0.## " + _KeyValue.Value);
				}
			}

			return totalValue.ToString("0.0##e+00");
		}
		//
		public static string FormatPickCoin(double totalValue)
		{
            // Switches to tiers from 1000 instead of 10000, so 1500 gives "1.5k".
            if (totalValue < 1000.0)
            {
				return totalValue.ToString("0.");
			}
			for(int t=1;t<=rangeMap.Count;t++){
				//
				KeyValuePair<double,string> _KeyValue = rangeMap[t];
				if( (_KeyValue.Key*1000.0) > totalValue ){
					return (totalValue/_KeyValue.Key).ToString("0.##"+_KeyValue.Value);
				}
			}
			return totalValue.ToString("0.0##e+00");
		}
	}
}
