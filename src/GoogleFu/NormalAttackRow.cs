/*
 * Holds one record of nineteen attack settings that is built from nineteen text cells and read
 * back as text. The constructor turns numeric cells into floats and flag cells into bools, using 0
 * or false when a cell does not parse, and stores text cells as given. The values can then be read
 * as strings by position through the indexer or GetStringDataByIndex, by column name through
 * GetStringData, or all together through ToString. All of these use the same field order as the
 * constructor's parameters.
 */
using UnityEngine;
using System;
namespace GoogleFu{
	/// <summary>
	/// The attribute lets Unity serialize the public fields below when a row is held in a
	/// serialized field or list.
	/// </summary>
	[System.Serializable]
	public class NormalAttackRow{
		public float _ATTACKRANGE;
		public string _FIREBONE;
		public float _DAMAGE;
		public string _FIREEFFECT;
		public float _FIREEFFECTSCALE;
		public string _HITEFFECT;
		public float _HITEFFECTSCALE;
		public bool _HITEFFECTROATETODIRECTION;
		public float _DELAYBEFORSHOT;
		public float _DELAYAFTERSHOT;
		public string _FIRESOUND;
		public string _HITSOUND;
		public string _CANATTACKTARGET;
		public bool _CANATTACKLAUNCHVEHICLE;
		public bool _CANATTACKSHIP;
		public float _HITRATEPLUS;
		public float _STUNTIME;
		public string _STUNEFFECT;
		public float _PIERCING;
		/// <summary>
		/// Parameters arrive in the same order as indices 0 to 18 in GetStringDataByIndex. Passing
		/// cells in a different order would silently put values into the wrong fields, because
		/// every parameter is a string.
		/// </summary>
		public NormalAttackRow(string __ATTACKRANGE, string __FIREBONE, string __DAMAGE, string __FIREEFFECT, string __FIREEFFECTSCALE, string __HITEFFECT, string __HITEFFECTSCALE, string __HITEFFECTROATETODIRECTION, string __DELAYBEFORSHOT, string __DELAYAFTERSHOT, string __FIRESOUND, string __HITSOUND, string __CANATTACKTARGET, string __CANATTACKLAUNCHVEHICLE, string __CANATTACKSHIP, string __HITRATEPLUS, string __STUNTIME, string __STUNEFFECT, string __PIERCING){
			float __ATTACKRANGEParse;
			// float.TryParse without a culture argument reads the text in the current culture and
			// returns false on null. For example, "2.5" gives 2.5, while "", "abc" or null give 0.
			// A blank cell and an explicit 0 therefore end up the same.
			if (float.TryParse(__ATTACKRANGE, out __ATTACKRANGEParse)){
				_ATTACKRANGE = __ATTACKRANGEParse;
			}
			else{
				_ATTACKRANGE = 0;
			}
			// Text cells are copied as they are, with no trimming or check for empty text.
			_FIREBONE = __FIREBONE;
			float __DAMAGEParse;
			if (float.TryParse(__DAMAGE, out __DAMAGEParse)){
				_DAMAGE = __DAMAGEParse;
			}
			else{
				_DAMAGE = 0;
			}
			_FIREEFFECT = __FIREEFFECT;
			float __FIREEFFECTSCALEParse;
			if (float.TryParse(__FIREEFFECTSCALE, out __FIREEFFECTSCALEParse)){
				_FIREEFFECTSCALE = __FIREEFFECTSCALEParse;
			}
			else{
				_FIREEFFECTSCALE = 0;
			}
			_HITEFFECT = __HITEFFECT;
			float __HITEFFECTSCALEParse;
			if (float.TryParse(__HITEFFECTSCALE, out __HITEFFECTSCALEParse)){
				_HITEFFECTSCALE = __HITEFFECTSCALEParse;
			}
			else{
				_HITEFFECTSCALE = 0;
			}
			bool __HITEFFECTROATETODIRECTIONParse;
			// bool.TryParse accepts "true" or "False" in any letter case, with surrounding spaces
			// allowed. Text such as "1" or "yes" fails and leaves the flag false.
			if (bool.TryParse(__HITEFFECTROATETODIRECTION, out __HITEFFECTROATETODIRECTIONParse)){
				_HITEFFECTROATETODIRECTION = __HITEFFECTROATETODIRECTIONParse;
			}
			else{
				_HITEFFECTROATETODIRECTION = false;
			}
			float __DELAYBEFORSHOTParse;
			if (float.TryParse(__DELAYBEFORSHOT, out __DELAYBEFORSHOTParse)){
				_DELAYBEFORSHOT = __DELAYBEFORSHOTParse;
			}
			else{
				_DELAYBEFORSHOT = 0;
			}
			float __DELAYAFTERSHOTParse;
			if (float.TryParse(__DELAYAFTERSHOT, out __DELAYAFTERSHOTParse)){
				_DELAYAFTERSHOT = __DELAYAFTERSHOTParse;
			}
			else{
				_DELAYAFTERSHOT = 0;
			}
			_FIRESOUND = __FIRESOUND;
			_HITSOUND = __HITSOUND;
			_CANATTACKTARGET = __CANATTACKTARGET;
			bool __CANATTACKLAUNCHVEHICLEParse;
			if (bool.TryParse(__CANATTACKLAUNCHVEHICLE, out __CANATTACKLAUNCHVEHICLEParse)){
				_CANATTACKLAUNCHVEHICLE = __CANATTACKLAUNCHVEHICLEParse;
			}
			else{
				_CANATTACKLAUNCHVEHICLE = false;
			}
			bool __CANATTACKSHIPParse;
			if (bool.TryParse(__CANATTACKSHIP, out __CANATTACKSHIPParse)){
				_CANATTACKSHIP = __CANATTACKSHIPParse;
			}
			else{
				_CANATTACKSHIP = false;
			}
			float __HITRATEPLUSParse;
			if (float.TryParse(__HITRATEPLUS, out __HITRATEPLUSParse)){
				_HITRATEPLUS = __HITRATEPLUSParse;
			}
			else{
				_HITRATEPLUS = 0;
			}
			float __STUNTIMEParse;
			if (float.TryParse(__STUNTIME, out __STUNTIMEParse)){
				_STUNTIME = __STUNTIMEParse;
			}
			else{
				_STUNTIME = 0;
			}
			_STUNEFFECT = __STUNEFFECT;
			float __PIERCINGParse;
			if (float.TryParse(__PIERCING, out __PIERCINGParse)){
				_PIERCING = __PIERCINGParse;
			}
			else{
				_PIERCING = 0;
			}
		}
		/// <summary>
		/// The fixed count of 19 matches the highest index, 18, in GetStringDataByIndex plus one.
		/// Adding a field means updating this count, the constructor, both switches and ToString
		/// together.
		/// </summary>
		public int Length{
			get{
				return 19;
			}
		}
		/// <summary>
		/// Read-only positional access. Writing through the indexer is not possible, so fields can
		/// change only by direct assignment.
		/// </summary>
		public string this[int i]{
			get{
				return GetStringDataByIndex(i);
			}
		}
		/// <summary>
		/// Indices outside 0 to 18 match no case and return string.Empty rather than throwing.
		/// Callers cannot tell an out-of-range index apart from an empty text cell.
		/// </summary>
		public string GetStringDataByIndex(int index){
			string value = string.Empty;
			switch (index){
				case 0:
					// float.ToString formats with the current culture, so 2.5 can come out as
					// "2,5" under a culture that uses a decimal comma.
					value = _ATTACKRANGE.ToString();
					break;
				case 1:
					value = _FIREBONE.ToString();
					break;
				case 2:
					value = _DAMAGE.ToString();
					break;
				case 3:
					value = _FIREEFFECT.ToString();
					break;
				case 4:
					value = _FIREEFFECTSCALE.ToString();
					break;
				case 5:
					value = _HITEFFECT.ToString();
					break;
				case 6:
					value = _HITEFFECTSCALE.ToString();
					break;
				case 7:
					// bool.ToString yields "True" or "False", which bool.TryParse in the
					// constructor accepts again.
					value = _HITEFFECTROATETODIRECTION.ToString();
					break;
				case 8:
					value = _DELAYBEFORSHOT.ToString();
					break;
				case 9:
					value = _DELAYAFTERSHOT.ToString();
					break;
				case 10:
					value = _FIRESOUND.ToString();
					break;
				case 11:
					value = _HITSOUND.ToString();
					break;
				case 12:
					value = _CANATTACKTARGET.ToString();
					break;
				case 13:
					value = _CANATTACKLAUNCHVEHICLE.ToString();
					break;
				case 14:
					value = _CANATTACKSHIP.ToString();
					break;
				case 15:
					value = _HITRATEPLUS.ToString();
					break;
				case 16:
					value = _STUNTIME.ToString();
					break;
				case 17:
					value = _STUNEFFECT.ToString();
					break;
				case 18:
					value = _PIERCING.ToString();
					break;
			}
			return value;
		}
		/// <summary>
		/// colID is upper-cased with the current culture, so "damage" and "Damage" both match the
		/// DAMAGE case. A name with no matching case returns string.Empty.
		/// </summary>
		public string GetStringData(string colID){
			string value = string.Empty;
			switch (colID.ToUpper()){
				case "ATTACKRANGE":
					value = _ATTACKRANGE.ToString();
					break;
				case "FIREBONE":
					value = _FIREBONE.ToString();
					break;
				case "DAMAGE":
					value = _DAMAGE.ToString();
					break;
				case "FIREEFFECT":
					value = _FIREEFFECT.ToString();
					break;
				case "FIREEFFECTSCALE":
					value = _FIREEFFECTSCALE.ToString();
					break;
				case "HITEFFECT":
					value = _HITEFFECT.ToString();
					break;
				case "HITEFFECTSCALE":
					value = _HITEFFECTSCALE.ToString();
					break;
				// The case labels must spell column names exactly as the field names do, including
				// ROATE and BEFOR, or the lookup falls through to the empty result.
				case "HITEFFECTROATETODIRECTION":
					value = _HITEFFECTROATETODIRECTION.ToString();
					break;
				case "DELAYBEFORSHOT":
					value = _DELAYBEFORSHOT.ToString();
					break;
				case "DELAYAFTERSHOT":
					value = _DELAYAFTERSHOT.ToString();
					break;
				case "FIRESOUND":
					value = _FIRESOUND.ToString();
					break;
				case "HITSOUND":
					value = _HITSOUND.ToString();
					break;
				case "CANATTACKTARGET":
					value = _CANATTACKTARGET.ToString();
					break;
				case "CANATTACKLAUNCHVEHICLE":
					value = _CANATTACKLAUNCHVEHICLE.ToString();
					break;
				case "CANATTACKSHIP":
					value = _CANATTACKSHIP.ToString();
					break;
				case "HITRATEPLUS":
					value = _HITRATEPLUS.ToString();
					break;
				case "STUNTIME":
					value = _STUNTIME.ToString();
					break;
				case "STUNEFFECT":
					value = _STUNEFFECT.ToString();
					break;
				case "PIERCING":
					value = _PIERCING.ToString();
					break;
			}
			return value;
		}
		/// <summary>
		/// Builds "{NAME : value} " for each field in index order. The result ends with a trailing
		/// space, and numbers use the same culture-dependent formatting as the getters.
		/// </summary>
		public override string ToString(){
			string value_ = string.Empty;
			value_ += "{ATTACKRANGE : " + _ATTACKRANGE.ToString() + "} ";
			value_ += "{FIREBONE : " + _FIREBONE.ToString() + "} ";
			value_ += "{DAMAGE : " + _DAMAGE.ToString() + "} ";
			value_ += "{FIREEFFECT : " + _FIREEFFECT.ToString() + "} ";
			value_ += "{FIREEFFECTSCALE : " + _FIREEFFECTSCALE.ToString() + "} ";
			value_ += "{HITEFFECT : " + _HITEFFECT.ToString() + "} ";
			value_ += "{HITEFFECTSCALE : " + _HITEFFECTSCALE.ToString() + "} ";
			value_ += "{HITEFFECTROATETODIRECTION : " + _HITEFFECTROATETODIRECTION.ToString() + "} ";
			value_ += "{DELAYBEFORSHOT : " + _DELAYBEFORSHOT.ToString() + "} ";
			value_ += "{DELAYAFTERSHOT : " + _DELAYAFTERSHOT.ToString() + "} ";
			value_ += "{FIRESOUND : " + _FIRESOUND.ToString() + "} ";
			value_ += "{HITSOUND : " + _HITSOUND.ToString() + "} ";
			value_ += "{CANATTACKTARGET : " + _CANATTACKTARGET.ToString() + "} ";
			value_ += "{CANATTACKLAUNCHVEHICLE : " + _CANATTACKLAUNCHVEHICLE.ToString() + "} ";
			value_ += "{CANATTACKSHIP : " + _CANATTACKSHIP.ToString() + "} ";
			value_ += "{HITRATEPLUS : " + _HITRATEPLUS.ToString() + "} ";
			value_ += "{STUNTIME : " + _STUNTIME.ToString() + "} ";
			value_ += "{STUNEFFECT : " + _STUNEFFECT.ToString() + "} ";
			value_ += "{PIERCING : " + _PIERCING.ToString() + "} ";
			return value_;
		}
	}
}
