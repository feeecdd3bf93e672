/*
 * Holds one row of proximity-attack settings: the constructor takes 21 raw strings, one per
 * column, and parses each into a typed public field, falling back to 0, false or a zero vector
 * when parsing fails. Text columns are stored as given, without parsing. Afterwards the values can
 * be read back as strings by position through the indexer or GetStringDataByIndex, by column name
 * through GetStringData, or all at once through ToString. Position 0–20 follows the constructor's
 * parameter order, and Length reports that count.
 */
using System;
using UnityEngine;
using GoogleFu;

namespace GoogleFu
{
	/// <summary>
	/// Marking the class serializable lets Unity and .NET serializers store its public fields, so
	/// rows can live inside serialized containers.
	/// </summary>
	[Serializable]
	public class ProximityAttackRow {
		public float _ATTACKRANGE;
		public float _DAMAGE;
		public bool _ISSPLASH;
		public float _SPLASHRANGE;
		public string _FIREBONE;
		public Vector3 _COLLISIONBOUNDCENTER;
		public Vector3 _COLLISIONBOUNDEXTEND;
		public string _FIREEFFECT;
		public float _FIREEFFECTSCALE;
		public string _FIRESOUND;
		public string _HITEFFECT;
		public float _HITEFFECTSCALE;
		public string _HITSOUND;
		public bool _HITEFFECTROATETODIRECTION;
		/// <summary>
		/// Kept as the raw column text; unlike the flag columns beside it, it is not parsed into a
		/// bool.
		/// </summary>
		public string _CANATTACKTARGET;
		public bool _CANATTACKLAUNCHVEHICLE;
		public bool _CANATTACKSHIP;
		public bool _ISSELFDESTRUCTION;
		public float _STUNTIME;
		public string _STUNEFFECT;
		public float _PIERCING;
		/// <summary>
		/// Parameters arrive in column order, and that order is the one the index-based getter
		/// uses. Each field is filled inside its own block so locals such as split can be reused by
		/// name.
		/// </summary>
		public ProximityAttackRow(string __ATTACKRANGE, string __DAMAGE, string __ISSPLASH, string __SPLASHRANGE, string __FIREBONE, string __COLLISIONBOUNDCENTER, string __COLLISIONBOUNDEXTEND, string __FIREEFFECT, string __FIREEFFECTSCALE, string __FIRESOUND, string __HITEFFECT, string __HITEFFECTSCALE, string __HITSOUND, string __HITEFFECTROATETODIRECTION, string __CANATTACKTARGET, string __CANATTACKLAUNCHVEHICLE, string __CANATTACKSHIP, string __ISSELFDESTRUCTION, string __STUNTIME, string __STUNEFFECT, string __PIERCING)
		{
			{
				float f_ATTACKRANGE;
				// float.TryParse uses the current thread culture, so a value like "2.5" is read
				// with that culture's decimal separator. A null or unparsable string yields false,
				// leaving the field at 0.
				if(float.TryParse(__ATTACKRANGE,out f_ATTACKRANGE)){
					_ATTACKRANGE = f_ATTACKRANGE;
				}
				else{
					_ATTACKRANGE = 0;
				}
			}
			{
				float f_DAMAGE;
				if(float.TryParse(__DAMAGE,out f_DAMAGE)){
					_DAMAGE = f_DAMAGE;
				}
				else{
					_DAMAGE = 0;
				}
			}
			{
				bool f_ISSPLASH;
				// bool.TryParse accepts only "true" or "false" in any letter case, with
				// surrounding whitespace ignored. Values such as "1", "yes" or an empty cell fall
				// back to false.
				if(bool.TryParse(__ISSPLASH,out f_ISSPLASH)){
					_ISSPLASH = f_ISSPLASH;
				}
				else{
					_ISSPLASH = false;
				}
			}
			{
				float f_SPLASHRANGE;
				if(float.TryParse(__SPLASHRANGE,out f_SPLASHRANGE)){
					_SPLASHRANGE = f_SPLASHRANGE;
				}
				else{
					_SPLASHRANGE = 0;
				}
			}
			_FIREBONE = __FIREBONE;
			{
				// The separator set is the two characters comma and space, and empty pieces are
				// dropped, so "1, 2, 3", "1,2,3" and "1 2 3" all give three parts. Split is called
				// directly on the argument, so a null string throws here instead of defaulting.
				string[] split = __COLLISIONBOUNDCENTER.Split(", ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
				// Anything other than exactly three parts, for example "1,2" or "1,2,3,4", gives a
				// zero vector instead of a partial one.
				if(split.Length != 3){
					_COLLISIONBOUNDCENTER.x = 0;
					_COLLISIONBOUNDCENTER.y = 0;
					_COLLISIONBOUNDCENTER.z = 0;
				}
				else{
					// The new array starts at zero, so a part that fails to parse stays 0: "1, x,
					// 3" becomes (1, 0, 3).
					float[] arrayCOLLISIONBOUNDCENTER = new float[split.Length];
					// The bound 0+3 equals 3, which the length check above guarantees, so split[i]
					// is always in range.
					for(int i = 0 ; i < 0+3 ; ++i){
						float parsed;
						if(float.TryParse(split[i],out parsed)){
							arrayCOLLISIONBOUNDCENTER[i] = parsed;
						}
						else{
						}
					}
					
					_COLLISIONBOUNDCENTER.x = arrayCOLLISIONBOUNDCENTER[0];
					_COLLISIONBOUNDCENTER.y = arrayCOLLISIONBOUNDCENTER[1];
					_COLLISIONBOUNDCENTER.z = arrayCOLLISIONBOUNDCENTER[2];
				}
			}
			{
				// Parsed the same way as the bound center: three comma- or space-separated floats,
				// otherwise a zero vector.
				string[] split = __COLLISIONBOUNDEXTEND.Split(", ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
				if(split.Length != 3){
					_COLLISIONBOUNDEXTEND.x = 0;
					_COLLISIONBOUNDEXTEND.y = 0;
					_COLLISIONBOUNDEXTEND.z = 0;
				}
				else{
					// Unparsable parts stay 0 because the array starts zeroed, as for the center.
					float[] arrayCOLLISIONBOUNDEXTEND = new float[split.Length];
					for(int i = 0 ; i < 0+3 ; ++i){
						float parsed;
						if(float.TryParse(split[i],out parsed)){
							arrayCOLLISIONBOUNDEXTEND[i] = parsed;
						}
						else{
						}
					}
					
					_COLLISIONBOUNDEXTEND.x = arrayCOLLISIONBOUNDEXTEND[0];
					_COLLISIONBOUNDEXTEND.y = arrayCOLLISIONBOUNDEXTEND[1];
					_COLLISIONBOUNDEXTEND.z = arrayCOLLISIONBOUNDEXTEND[2];
				}
			}
			_FIREEFFECT = __FIREEFFECT;
			{
				float f_FIREEFFECTSCALE;
				if(float.TryParse(__FIREEFFECTSCALE,out f_FIREEFFECTSCALE)){
					_FIREEFFECTSCALE = f_FIREEFFECTSCALE;
				}
				else{
					_FIREEFFECTSCALE = 0;
				}
			}
			_FIRESOUND = __FIRESOUND;
			_HITEFFECT = __HITEFFECT;
			{
				float f_HITEFFECTSCALE;
				if(float.TryParse(__HITEFFECTSCALE,out f_HITEFFECTSCALE)){
					_HITEFFECTSCALE = f_HITEFFECTSCALE;
				}
				else{
					_HITEFFECTSCALE = 0;
				}
			}
			_HITSOUND = __HITSOUND;
			{
				bool f_HITEFFECTROATETODIRECTION;
				if(bool.TryParse(__HITEFFECTROATETODIRECTION,out f_HITEFFECTROATETODIRECTION)){
					_HITEFFECTROATETODIRECTION = f_HITEFFECTROATETODIRECTION;
				}
				else{
					_HITEFFECTROATETODIRECTION = false;
				}
			}
			_CANATTACKTARGET = __CANATTACKTARGET;
			{
				bool f_CANATTACKLAUNCHVEHICLE;
				if(bool.TryParse(__CANATTACKLAUNCHVEHICLE,out f_CANATTACKLAUNCHVEHICLE)){
					_CANATTACKLAUNCHVEHICLE = f_CANATTACKLAUNCHVEHICLE;
				}
				else{
					_CANATTACKLAUNCHVEHICLE = false;
				}
			}
			{
				bool f_CANATTACKSHIP;
				if(bool.TryParse(__CANATTACKSHIP,out f_CANATTACKSHIP)){
					_CANATTACKSHIP = f_CANATTACKSHIP;
				}
				else{
					_CANATTACKSHIP = false;
				}
			}
			{
				bool f_ISSELFDESTRUCTION;
				if(bool.TryParse(__ISSELFDESTRUCTION,out f_ISSELFDESTRUCTION)){
					_ISSELFDESTRUCTION = f_ISSELFDESTRUCTION;
				}
				else{
					_ISSELFDESTRUCTION = false;
				}
			}
			{
				float f_STUNTIME;
				if(float.TryParse(__STUNTIME,out f_STUNTIME)){
					_STUNTIME = f_STUNTIME;
				}
				else{
					_STUNTIME = 0;
				}
			}
			_STUNEFFECT = __STUNEFFECT;
			{
				float f_PIERCING;
				if(float.TryParse(__PIERCING,out f_PIERCING)){
					_PIERCING = f_PIERCING;
				}
				else{
					_PIERCING = 0;
				}
			}
		}
		
		public int Length
		{
			// Fixed at 21, matching the constructor's parameter count and the highest index 20
			// handled by GetStringDataByIndex.
			get { return 21; }
		}
		
		public string this[ int i ]
		{
			// Read-only; it forwards to GetStringDataByIndex, so an index outside 0–20 gives an
			// empty string rather than an exception.
			get { return GetStringDataByIndex( i ); }
		}
		
		/// <summary>
		/// Maps a column position to its field's text: index 0 is ATTACKRANGE, and so on through
		/// 20, PIERCING. Floats format with the current culture, bools as "True" or "False", and
		/// vectors use Unity's Vector3 formatting rather than the text passed in. Any unmatched
		/// index falls through the switch and returns the empty initial value.
		/// </summary>
		public string GetStringDataByIndex(int index)
		{
			string returnValue = string.Empty;
			switch( index )
			{
			case 0: //ATTACKRANGE
				returnValue = _ATTACKRANGE.ToString();
				break;
			case 1: //DAMAGE
				returnValue = _DAMAGE.ToString();
				break;
			case 2: //ISSPLASH
				returnValue = _ISSPLASH.ToString();
				break;
			case 3: //SPLASHRANGE
				returnValue = _SPLASHRANGE.ToString();
				break;
			case 4: //FIREBONE
				// The string fields are called with ToString directly, so a field left null by the
				// constructor throws here.
				returnValue = _FIREBONE.ToString();
				break;
			case 5: //COLLISIONBOUNDCENTER
				returnValue = _COLLISIONBOUNDCENTER.ToString();
				break;
			case 6: //COLLISIONBOUNDEXTEND
				returnValue = _COLLISIONBOUNDEXTEND.ToString();
				break;
			case 7: //FIREEFFECT
				returnValue = _FIREEFFECT.ToString();
				break;
			case 8: //FIREEFFECTSCALE
				returnValue = _FIREEFFECTSCALE.ToString();
				break;
			case 9: //FIRESOUND
				returnValue = _FIRESOUND.ToString();
				break;
			case 10: //HITEFFECT
				returnValue = _HITEFFECT.ToString();
				break;
			case 11: //HITEFFECTSCALE
				returnValue = _HITEFFECTSCALE.ToString();
				break;
			case 12: //HITSOUND
				returnValue = _HITSOUND.ToString();
				break;
			case 13: //HITEFFECTROATETODIRECTION
				returnValue = _HITEFFECTROATETODIRECTION.ToString();
				break;
			case 14: //CANATTACKTARGET
				returnValue = _CANATTACKTARGET.ToString();
				break;
			case 15: //CANATTACKLAUNCHVEHICLE
				returnValue = _CANATTACKLAUNCHVEHICLE.ToString();
				break;
			case 16: //CANATTACKSHIP
				returnValue = _CANATTACKSHIP.ToString();
				break;
			case 17: //ISSELFDESTRUCTION
				returnValue = _ISSELFDESTRUCTION.ToString();
				break;
			case 18: //STUNTIME
				returnValue = _STUNTIME.ToString();
				break;
			case 19: //STUNEFFECT
				returnValue = _STUNEFFECT.ToString();
				break;
			case 20: //PIERCING
				returnValue = _PIERCING.ToString();
				break;
			}
			return returnValue;
		}
		
		/// <summary>
		/// Looks up the same fields by column name instead of position. The name is upper-cased
		/// before the switch, so "damage" and "Damage" both match "DAMAGE". An unknown name returns
		/// an empty string, while a null colID throws on ToUpper.
		/// </summary>
		public string GetStringData(string colID)
		{
			string returnValue = string.Empty;
			switch( colID.ToUpper() )
			{
			case "ATTACKRANGE":
				returnValue = _ATTACKRANGE.ToString();
				break;
			case "DAMAGE":
				returnValue = _DAMAGE.ToString();
				break;
			case "ISSPLASH":
				returnValue = _ISSPLASH.ToString();
				break;
			case "SPLASHRANGE":
				returnValue = _SPLASHRANGE.ToString();
				break;
			case "FIREBONE":
				returnValue = _FIREBONE.ToString();
				break;
			case "COLLISIONBOUNDCENTER":
				returnValue = _COLLISIONBOUNDCENTER.ToString();
				break;
			case "COLLISIONBOUNDEXTEND":
				returnValue = _COLLISIONBOUNDEXTEND.ToString();
				break;
			case "FIREEFFECT":
				returnValue = _FIREEFFECT.ToString();
				break;
			case "FIREEFFECTSCALE":
				returnValue = _FIREEFFECTSCALE.ToString();
				break;
			case "FIRESOUND":
				returnValue = _FIRESOUND.ToString();
				break;
			case "HITEFFECT":
				returnValue = _HITEFFECT.ToString();
				break;
			case "HITEFFECTSCALE":
				returnValue = _HITEFFECTSCALE.ToString();
				break;
			case "HITSOUND":
				returnValue = _HITSOUND.ToString();
				break;
			// The case label keeps the field's own spelling, so only that spelling matches.
			case "HITEFFECTROATETODIRECTION":
				returnValue = _HITEFFECTROATETODIRECTION.ToString();
				break;
			case "CANATTACKTARGET":
				returnValue = _CANATTACKTARGET.ToString();
				break;
			case "CANATTACKLAUNCHVEHICLE":
				returnValue = _CANATTACKLAUNCHVEHICLE.ToString();
				break;
			case "CANATTACKSHIP":
				returnValue = _CANATTACKSHIP.ToString();
				break;
			case "ISSELFDESTRUCTION":
				returnValue = _ISSELFDESTRUCTION.ToString();
				break;
			case "STUNTIME":
				returnValue = _STUNTIME.ToString();
				break;
			case "STUNEFFECT":
				returnValue = _STUNEFFECT.ToString();
				break;
			case "PIERCING":
				returnValue = _PIERCING.ToString();
				break;
			}
			return returnValue;
		}
		
		/// <summary>
		/// Builds one line of "{NAME : value} " pairs in column order, each followed by a space, so
		/// the result ends with a trailing space. Every pair is appended with string concatenation.
		/// </summary>
		public override string ToString()
		{
			string toReturn = string.Empty;
			toReturn += "{" + "ATTACKRANGE" + " : " + _ATTACKRANGE.ToString() + "} ";
			toReturn += "{" + "DAMAGE" + " : " + _DAMAGE.ToString() + "} ";
			toReturn += "{" + "ISSPLASH" + " : " + _ISSPLASH.ToString() + "} ";
			toReturn += "{" + "SPLASHRANGE" + " : " + _SPLASHRANGE.ToString() + "} ";
			toReturn += "{" + "FIREBONE" + " : " + _FIREBONE.ToString() + "} ";
			toReturn += "{" + "COLLISIONBOUNDCENTER" + " : " + _COLLISIONBOUNDCENTER.ToString() + "} ";
			toReturn += "{" + "COLLISIONBOUNDEXTEND" + " : " + _COLLISIONBOUNDEXTEND.ToString() + "} ";
			toReturn += "{" + "FIREEFFECT" + " : " + _FIREEFFECT.ToString() + "} ";
			toReturn += "{" + "FIREEFFECTSCALE" + " : " + _FIREEFFECTSCALE.ToString() + "} ";
			toReturn += "{" + "FIRESOUND" + " : " + _FIRESOUND.ToString() + "} ";
			toReturn += "{" + "HITEFFECT" + " : " + _HITEFFECT.ToString() + "} ";
			toReturn += "{" + "HITEFFECTSCALE" + " : " + _HITEFFECTSCALE.ToString() + "} ";
			toReturn += "{" + "HITSOUND" + " : " + _HITSOUND.ToString() + "} ";
			toReturn += "{" + "HITEFFECTROATETODIRECTION" + " : " + _HITEFFECTROATETODIRECTION.ToString() + "} ";
			toReturn += "{" + "CANATTACKTARGET" + " : " + _CANATTACKTARGET.ToString() + "} ";
			toReturn += "{" + "CANATTACKLAUNCHVEHICLE" + " : " + _CANATTACKLAUNCHVEHICLE.ToString() + "} ";
			toReturn += "{" + "CANATTACKSHIP" + " : " + _CANATTACKSHIP.ToString() + "} ";
			toReturn += "{" + "ISSELFDESTRUCTION" + " : " + _ISSELFDESTRUCTION.ToString() + "} ";
			toReturn += "{" + "STUNTIME" + " : " + _STUNTIME.ToString() + "} ";
			toReturn += "{" + "STUNEFFECT" + " : " + _STUNEFFECT.ToString() + "} ";
			toReturn += "{" + "PIERCING" + " : " + _PIERCING.ToString() + "} ";
			return toReturn;
		}
	}
}
