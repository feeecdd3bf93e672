/*
 * Holds one table of launcher attack settings as typed rows. The component receives each row as a
 * list of 20 strings, in column order, through AddRowGeneric. AddRowGeneric builds a
 * LauncherAttackRow, whose constructor turns numeric and boolean columns into float, int and bool
 * and falls back to 0 or false when parsing fails. Rows are appended to Rows in arrival order, and
 * the GetRow overloads find a row by its position in the rowIds enum. That lookup only works if
 * rows are loaded in the same order as rowNames and rowIds.
 */
using System.Collections.Generic;

namespace GoogleFu{
	 /// <summary>
	 /// One parsed table row. Its values can also be read back as text by column position or by
	 /// column name.
	 /// </summary>
	 [System.Serializable]
    public class LauncherAttackRow
    {
		/// <summary>
		/// Each public field holds one column. Numeric and boolean columns hold 0, 0f or false when
		/// their source text did not parse, so a zero can mean either a real zero or a bad cell.
		/// </summary>
		public float _ATTACKRANGE;
		public string _LAUNCHVEHICLE;
		public string _FIREBONE;
		public string _FIREEFFECT;
		public float _FIREEFFECTSCALE;
		public float _DELAYBEFORSHOT;
		public float _DELAYAFTERSHOT;
		public bool _ISLAUNCHTOTARGET;
		public string _FIRESOUND;
		public string _CANATTACKTARGET;
		public bool _CANATTACKLAUNCHVEHICLE;
		public bool _CANATTACKSHIP;
		public string _TARGETANIMATOR;
		public bool _BEFORESHOTTRIGGER;
		public string _BEFORESHOTTRIGGERNAME;
		public int _BEFORESHOTTIME;
		public bool _AFTERSHOTTRIGGER;
		public string _AFTERSHOTTRIGGERNAME;
		public int _AFTERSHOTTIME;
		public string _SIDELAUNCHERLINK;
 
		static Dictionary<string, int> _Index;
		/// <summary>
		/// The parameter order is the column order. AddRowGeneric passes input[0] through input[19]
		/// into these parameters in sequence, so reordering parameters silently moves data between
		/// fields.
		/// </summary>
		public LauncherAttackRow( string __ATTACKRANGE , string __LAUNCHVEHICLE , string __FIREBONE , string __FIREEFFECT , string __FIREEFFECTSCALE , string __DELAYBEFORSHOT , string __DELAYAFTERSHOT , string __ISLAUNCHTOTARGET , string __FIRESOUND , string __CANATTACKTARGET , string __CANATTACKLAUNCHVEHICLE , string __CANATTACKSHIP , string __TARGETANIMATOR , string __BEFORESHOTTRIGGER , string __BEFORESHOTTRIGGERNAME , string __BEFORESHOTTIME , string __AFTERSHOTTRIGGER , string __AFTERSHOTTRIGGERNAME , string __AFTERSHOTTIME , string __SIDELAUNCHERLINK 
			) {
			
			float ___ATTACKRANGE;
			// float.TryParse uses the current culture's number format. Text it rejects, including
			// null or an empty cell, leaves the field at 0f instead of throwing.
			if( float.TryParse( __ATTACKRANGE , out ___ATTACKRANGE ) ) {
				this._ATTACKRANGE = ___ATTACKRANGE;
			} else{
				this._ATTACKRANGE = 0f;
			}
			
			// String columns are stored exactly as passed, with no trimming or null check.
			this._LAUNCHVEHICLE = __LAUNCHVEHICLE;
			
			this._FIREBONE = __FIREBONE;
			
			this._FIREEFFECT = __FIREEFFECT;
			
			float ___FIREEFFECTSCALE;
			if( float.TryParse( __FIREEFFECTSCALE , out ___FIREEFFECTSCALE ) ) {
				this._FIREEFFECTSCALE = ___FIREEFFECTSCALE;
			} else{
				this._FIREEFFECTSCALE = 0f;
			}
			
			float ___DELAYBEFORSHOT;
			if( float.TryParse( __DELAYBEFORSHOT , out ___DELAYBEFORSHOT ) ) {
				this._DELAYBEFORSHOT = ___DELAYBEFORSHOT;
			} else{
				this._DELAYBEFORSHOT = 0f;
			}
			
			float ___DELAYAFTERSHOT;
			if( float.TryParse( __DELAYAFTERSHOT , out ___DELAYAFTERSHOT ) ) {
				this._DELAYAFTERSHOT = ___DELAYAFTERSHOT;
			} else{
				this._DELAYAFTERSHOT = 0f;
			}
			
			bool ___ISLAUNCHTOTARGET;
			// bool.TryParse accepts only "true" or "false", ignoring case and surrounding white
			// space. Values such as "1", "yes" or an empty cell fall through to false.
			if( bool.TryParse( __ISLAUNCHTOTARGET , out ___ISLAUNCHTOTARGET ) ) {
				this._ISLAUNCHTOTARGET = ___ISLAUNCHTOTARGET;
			} else{
				this._ISLAUNCHTOTARGET = false;
			}
			
			this._FIRESOUND = __FIRESOUND;
			
			this._CANATTACKTARGET = __CANATTACKTARGET;
			
			bool ___CANATTACKLAUNCHVEHICLE;
			if( bool.TryParse( __CANATTACKLAUNCHVEHICLE , out ___CANATTACKLAUNCHVEHICLE ) ) {
				this._CANATTACKLAUNCHVEHICLE = ___CANATTACKLAUNCHVEHICLE;
			} else{
				this._CANATTACKLAUNCHVEHICLE = false;
			}
			
			bool ___CANATTACKSHIP;
			if( bool.TryParse( __CANATTACKSHIP , out ___CANATTACKSHIP ) ) {
				this._CANATTACKSHIP = ___CANATTACKSHIP;
			} else{
				this._CANATTACKSHIP = false;
			}
			
			this._TARGETANIMATOR = __TARGETANIMATOR;
			
			bool ___BEFORESHOTTRIGGER;
			if( bool.TryParse( __BEFORESHOTTRIGGER , out ___BEFORESHOTTRIGGER ) ) {
				this._BEFORESHOTTRIGGER = ___BEFORESHOTTRIGGER;
			} else{
				this._BEFORESHOTTRIGGER = false;
			}
			
			this._BEFORESHOTTRIGGERNAME = __BEFORESHOTTRIGGERNAME;
			
			int ___BEFORESHOTTIME;
			// int.TryParse rejects fractions and out-of-range numbers. For example, "2.5" or
			// "99999999999" both store 0 here.
			if( int.TryParse( __BEFORESHOTTIME , out ___BEFORESHOTTIME ) ) {
				this._BEFORESHOTTIME = ___BEFORESHOTTIME;
			} else{
				this._BEFORESHOTTIME = 0;
			}
			
			bool ___AFTERSHOTTRIGGER;
			if( bool.TryParse( __AFTERSHOTTRIGGER , out ___AFTERSHOTTRIGGER ) ) {
				this._AFTERSHOTTRIGGER = ___AFTERSHOTTRIGGER;
			} else{
				this._AFTERSHOTTRIGGER = false;
			}
			
			this._AFTERSHOTTRIGGERNAME = __AFTERSHOTTRIGGERNAME;
			
			int ___AFTERSHOTTIME;
			if( int.TryParse( __AFTERSHOTTIME , out ___AFTERSHOTTIME ) ) {
				this._AFTERSHOTTIME = ___AFTERSHOTTIME;
			} else{
				this._AFTERSHOTTIME = 0;
			}
			
			this._SIDELAUNCHERLINK = __SIDELAUNCHERLINK;
			 
		}
		/// <summary>
		/// Fixed column count. It must stay equal to the number of fields and to the cases 0
		/// through 19 in GetStringDataByIndex.
		/// </summary>
		public int Length{
			get{
				return 20;
			}
		}
		/// <summary>
		/// Read-only positional access. It simply forwards to GetStringDataByIndex, so row[3]
		/// returns the same text as GetStringDataByIndex(3).
		/// </summary>
		public string this[int i]{
          
			get {
				return GetStringDataByIndex(i);
			}
          
		}

       
		/// <summary>
		/// Maps a column position to its field's text using the same order as the constructor
		/// parameters. Any index outside 0 to 19, including negatives, matches no case and returns
		/// an empty string instead of throwing.
		/// </summary>
		public string GetStringDataByIndex(int index){
			string tmp = string.Empty;
			switch (index) {
				// Numbers are formatted with the current culture, so the text may differ from the
				// cell it was parsed from. For example, a stored 1.5 can come back as "1,5".
				case 0: tmp = _ATTACKRANGE.ToString() ; break ;
				case 1: tmp = _LAUNCHVEHICLE.ToString() ; break ;
				case 2: tmp = _FIREBONE.ToString() ; break ;
				case 3: tmp = _FIREEFFECT.ToString() ; break ;
				case 4: tmp = _FIREEFFECTSCALE.ToString() ; break ;
				case 5: tmp = _DELAYBEFORSHOT.ToString() ; break ;
				case 6: tmp = _DELAYAFTERSHOT.ToString() ; break ;
				case 7: tmp = _ISLAUNCHTOTARGET.ToString() ; break ;
				case 8: tmp = _FIRESOUND.ToString() ; break ;
				case 9: tmp = _CANATTACKTARGET.ToString() ; break ;
				case 10: tmp = _CANATTACKLAUNCHVEHICLE.ToString() ; break ;
				case 11: tmp = _CANATTACKSHIP.ToString() ; break ;
				case 12: tmp = _TARGETANIMATOR.ToString() ; break ;
				case 13: tmp = _BEFORESHOTTRIGGER.ToString() ; break ;
				case 14: tmp = _BEFORESHOTTRIGGERNAME.ToString() ; break ;
				case 15: tmp = _BEFORESHOTTIME.ToString() ; break ;
				case 16: tmp = _AFTERSHOTTRIGGER.ToString() ; break ;
				case 17: tmp = _AFTERSHOTTRIGGERNAME.ToString() ; break ;
				case 18: tmp = _AFTERSHOTTIME.ToString() ; break ;
				case 19: tmp = _SIDELAUNCHERLINK.ToString() ; break ;
			}
    		return tmp;
    	}
    	
    	/// <summary>
    	/// Looks up a column by its name without the leading underscore, for example "FIREBONE". An
    	/// unknown name returns an empty string, so a typo looks the same as an empty column.
    	/// </summary>
    	public string GetStringData(string colID ){
			string tmp = string.Empty;
			// Upper-casing the argument makes the match case-insensitive: "fireBone" finds
			// FIREBONE. "_FIREBONE" still matches nothing because the cases carry no underscore.
			switch (colID.ToUpper()) {
				case "ATTACKRANGE": tmp =  _ATTACKRANGE.ToString() ; break ;
				case "LAUNCHVEHICLE": tmp =  _LAUNCHVEHICLE.ToString() ; break ;
				case "FIREBONE": tmp =  _FIREBONE.ToString() ; break ;
				case "FIREEFFECT": tmp =  _FIREEFFECT.ToString() ; break ;
				case "FIREEFFECTSCALE": tmp =  _FIREEFFECTSCALE.ToString() ; break ;
				case "DELAYBEFORSHOT": tmp =  _DELAYBEFORSHOT.ToString() ; break ;
				case "DELAYAFTERSHOT": tmp =  _DELAYAFTERSHOT.ToString() ; break ;
				case "ISLAUNCHTOTARGET": tmp =  _ISLAUNCHTOTARGET.ToString() ; break ;
				case "FIRESOUND": tmp =  _FIRESOUND.ToString() ; break ;
				case "CANATTACKTARGET": tmp =  _CANATTACKTARGET.ToString() ; break ;
				case "CANATTACKLAUNCHVEHICLE": tmp =  _CANATTACKLAUNCHVEHICLE.ToString() ; break ;
				case "CANATTACKSHIP": tmp =  _CANATTACKSHIP.ToString() ; break ;
				case "TARGETANIMATOR": tmp =  _TARGETANIMATOR.ToString() ; break ;
				case "BEFORESHOTTRIGGER": tmp =  _BEFORESHOTTRIGGER.ToString() ; break ;
				case "BEFORESHOTTRIGGERNAME": tmp =  _BEFORESHOTTRIGGERNAME.ToString() ; break ;
				case "BEFORESHOTTIME": tmp =  _BEFORESHOTTIME.ToString() ; break ;
				case "AFTERSHOTTRIGGER": tmp =  _AFTERSHOTTRIGGER.ToString() ; break ;
				case "AFTERSHOTTRIGGERNAME": tmp =  _AFTERSHOTTRIGGERNAME.ToString() ; break ;
				case "AFTERSHOTTIME": tmp =  _AFTERSHOTTIME.ToString() ; break ;
				case "SIDELAUNCHERLINK": tmp =  _SIDELAUNCHERLINK.ToString() ; break ;
			}
    		return tmp;
    	}
    	/// <summary>
    	/// Produces all 20 columns as "{NAME : value} " pairs in column order, each followed by a
    	/// space. For example, the text begins "{ATTACKRANGE : 12} " when _ATTACKRANGE is 12.
    	/// </summary>
    	public override string ToString(){
    		string tmp = string.Empty;
    		tmp += "{ATTACKRANGE : " + _ATTACKRANGE.ToString() + "} ";
		    tmp += "{LAUNCHVEHICLE : " + _LAUNCHVEHICLE.ToString() + "} ";
		    tmp += "{FIREBONE : " + _FIREBONE.ToString() + "} ";
		    tmp += "{FIREEFFECT : " + _FIREEFFECT.ToString() + "} ";
		    tmp += "{FIREEFFECTSCALE : " + _FIREEFFECTSCALE.ToString() + "} ";
		    tmp += "{DELAYBEFORSHOT : " + _DELAYBEFORSHOT.ToString() + "} ";
		    tmp += "{DELAYAFTERSHOT : " + _DELAYAFTERSHOT.ToString() + "} ";
		    tmp += "{ISLAUNCHTOTARGET : " + _ISLAUNCHTOTARGET.ToString() + "} ";
		    tmp += "{FIRESOUND : " + _FIRESOUND.ToString() + "} ";
		    tmp += "{CANATTACKTARGET : " + _CANATTACKTARGET.ToString() + "} ";
		    tmp += "{CANATTACKLAUNCHVEHICLE : " + _CANATTACKLAUNCHVEHICLE.ToString() + "} ";
		    tmp += "{CANATTACKSHIP : " + _CANATTACKSHIP.ToString() + "} ";
		    tmp += "{TARGETANIMATOR : " + _TARGETANIMATOR.ToString() + "} ";
		    tmp += "{BEFORESHOTTRIGGER : " + _BEFORESHOTTRIGGER.ToString() + "} ";
		    tmp += "{BEFORESHOTTRIGGERNAME : " + _BEFORESHOTTRIGGERNAME.ToString() + "} ";
		    tmp += "{BEFORESHOTTIME : " + _BEFORESHOTTIME.ToString() + "} ";
		    tmp += "{AFTERSHOTTRIGGER : " + _AFTERSHOTTRIGGER.ToString() + "} ";
		    tmp += "{AFTERSHOTTRIGGERNAME : " + _AFTERSHOTTRIGGERNAME.ToString() + "} ";
		    tmp += "{AFTERSHOTTIME : " + _AFTERSHOTTIME.ToString() + "} ";
		    tmp += "{SIDELAUNCHERLINK : " + _SIDELAUNCHERLINK.ToString() + "} ";
		    
    		return tmp;
    	}

    }
    
	/// <summary>
	/// Component that owns the list of LauncherAttackRow objects. It fills and empties that list
	/// through the AddRowGeneric and Clear overrides.
	/// </summary>
	public class LauncherAttack : GoogleFuComponentBase {
		
		/// <summary>
		/// Lists the same names in the same order as rowIds, so rowNames[i] is the name of the enum
		/// value whose number is i.
		/// </summary>
		public string[] rowNames = new string[]{
			"P01_Torpedo_V2_ATKer_01",
			"P01_Torpedo_V2_DD_01",
			"P01_Torpedo_V2_BB_01",
			"P01_Torpedo_Flag_ATK_LV01_01",
			"P01_Torpedo_Flag_ATK_LV01_02",
			"P01_Torpedo_Flag_ATK_LV02_01",
			"P01_Torpedo_Flag_ATK_LV02_02",
			"P01_Torpedo_Flag_ATK_LV03_01",
			"P01_Torpedo_Flag_ATK_LV03_02",
			"P01_Torpedo_Flag_ATK_LV03_03",
			"P01_missile_V2_1",
			"P01_missile_V2_2",
			"P01_missile_V2_3",
			"P01_missile_V2_4",
			"P01_missile_V2_5",
			"P01_missile_V2_6",
			"P01_missile_V2_7",
			"P01_missile_V2_8",
			"P01_missile_V2_9",
			"P01_missile_V2_10",
			"P01_missile_V2_11",
			"P01_missile_V2_12",
			"P01_missile_Flag_ATK_LV02_1",
			"P01_missile_Flag_ATK_LV02_2",
			"P01_missile_Flag_ATK_LV03_1",
			"P01_missile_Flag_ATK_LV03_2",
			"P01_missile_Flag_ATK_LV03_3",
			"P01_missile_Flag_ATK_LV03_4",
			"P01_missile_WE_01",
			"P01_missile_WE_02",
			"P01_missile_WE_03",
			"P01_missile_WE_04",
			"P01_missile_WE_05",
			"P01_missile_WE_06",
			"P01_missile_WE_07",
			"P01_missile_WE_08",
			"P01_missile_WE_09",
			"P01_missile_WE_10",
			"P01_missile_WE_11",
			"P01_missile_WE_12",
			"P01_missile_WE_13",
			"P01_missile_WE_14",
			"P01_missile_WE_15",
			"P01_missile_WE_16",
			"P01_missile_WE_17",
			"P01_missile_WE_18",
			"P01_missile_WE_19",
			"P01_missile_WE_20",
			"P01_Homing_Wiz_lv03_01",
			"P01_Homing_Wiz_lv03_02",
			"P01_Homing_Wiz_lv03_03",
			"P01_Homing_Wiz_lv03_04",
			"P01_Homing_Wiz_lv03_05",
			"P01_Homing_Wiz_lv03_06",
			"P01_Homing_Wiz_lv03_07",
			"P01_Homing_Wiz_lv03_08",
			"P01_Mine_1",
			"P01_Mine_2",
			"P01_Boomer_Torpedo_1",
			"P01_Stun_01",
			"p01_skill_spawn_Dummy",
			"P01_CBoom_1",
			"P01_CBoom_2",
			"E01_Huge_needle_1",
			"E01_Huge_needle_2",
			"E01_Gas_LV01_1",
			"E01_Gas_LV01_2",
			"E01_teeth_LV01",
			"E01_teeth_LV02",
			"E01_Egg_porter_1",
			"E01_Egg_porter_2",
			"E01_Egg_porter_3",
			"E01_Egg_porter_4",
			"E01_Egg_Mother_1",
			"E01_Egg_Mother_2",
			"E01_Egg_Mother_3",
			"E01_Egg_Mother_4",
			"E01_Egg_Mother_5",
			"E01_Egg_Mother_6",
			"E01_Egg_Mother_7",
			"E01_Egg_Mother_8",
			"E01_needlefly_Lv01_1",
			"E01_needlefly_Lv01_2",
			"E01_needlefly_Lv01_3",
			"E01_needlefly_Lv01_4",
			"E01_needlefly_Lv01_5",
			"E01_needlefly_Lv01_6",
			"E01_needlefly_Lv02_1",
			"E01_needlefly_Lv02_2",
			"E01_needlefly_Lv02_3",
			"E01_needlefly_Lv02_4",
			"E01_needlefly_Lv02_5",
			"E01_needlefly_Lv02_6",
			"E01_EggPorts_1",
			"E01_Stun_01",
			"E01_Stun_02",
			"E01_Stun_03",
			"E02_Torpedo_LV01_1",
			"E02_Torpedo_LV01_2",
			"E02_Torpedo_LV02_1",
			"E02_Torpedo_LV02_2",
			"E02_Torpedo_LV03_1",
			"E02_Torpedo_LV03_2",
			"E02_Torpedo_LV04_1",
			"E02_Torpedo_LV04_2",
			"E02_Torpedo_LV05_1",
			"E02_Torpedo_LV05_2",
			"E02_Torpedo_LV06_1",
			"E02_Torpedo_LV06_2",
			"E02_missile_LV01_1",
			"E02_missile_LV01_2",
			"E02_missile_LV01_3",
			"E02_missile_LV01_4",
			"E02_missile_LV02_1",
			"E02_missile_LV02_2",
			"E02_missile_LV02_3",
			"E02_missile_LV02_4",
			"E02_missile_LV03_1",
			"E02_missile_LV03_2",
			"E02_missile_LV03_3",
			"E02_missile_LV03_4",
			"E02_missile_LV04_1",
			"E02_missile_LV04_2",
			"E02_missile_LV04_3",
			"E02_missile_LV04_4",
			"E02_missile_LV05_1",
			"E02_missile_LV05_2",
			"E02_missile_LV05_3",
			"E02_missile_LV05_4",
			"E02_missile_LV06_1",
			"E02_missile_LV06_2",
			"E02_missile_LV06_3",
			"E02_missile_LV06_4",
			"E02_Cboom_LV03_1",
			"P01_Guide_NomalATK_Pcc",
			"P01_Guide_NomalATK_FF",
			"P01_Guide_NomalATK_DD",
			"P01_Guide_NomalATK_BB",
			"P01_Guide_NomalATK_SC",
		};
		/// <summary>
		/// Each value's number is its position, starting at 0. GetRow uses that number directly as
		/// an index into Rows, so inserting or reordering entries changes which row every later
		/// name resolves to.
		/// </summary>
		public enum rowIds{
			P01_Torpedo_V2_ATKer_01,
			P01_Torpedo_V2_DD_01,
			P01_Torpedo_V2_BB_01,
			P01_Torpedo_Flag_ATK_LV01_01,
			P01_Torpedo_Flag_ATK_LV01_02,
			P01_Torpedo_Flag_ATK_LV02_01,
			P01_Torpedo_Flag_ATK_LV02_02,
			P01_Torpedo_Flag_ATK_LV03_01,
			P01_Torpedo_Flag_ATK_LV03_02,
			P01_Torpedo_Flag_ATK_LV03_03,
			P01_missile_V2_1,
			P01_missile_V2_2,
			P01_missile_V2_3,
			P01_missile_V2_4,
			P01_missile_V2_5,
			P01_missile_V2_6,
			P01_missile_V2_7,
			P01_missile_V2_8,
			P01_missile_V2_9,
			P01_missile_V2_10,
			P01_missile_V2_11,
			P01_missile_V2_12,
			P01_missile_Flag_ATK_LV02_1,
			P01_missile_Flag_ATK_LV02_2,
			P01_missile_Flag_ATK_LV03_1,
			P01_missile_Flag_ATK_LV03_2,
			P01_missile_Flag_ATK_LV03_3,
			P01_missile_Flag_ATK_LV03_4,
			P01_missile_WE_01,
			P01_missile_WE_02,
			P01_missile_WE_03,
			P01_missile_WE_04,
			P01_missile_WE_05,
			P01_missile_WE_06,
			P01_missile_WE_07,
			P01_missile_WE_08,
			P01_missile_WE_09,
			P01_missile_WE_10,
			P01_missile_WE_11,
			P01_missile_WE_12,
			P01_missile_WE_13,
			P01_missile_WE_14,
			P01_missile_WE_15,
			P01_missile_WE_16,
			P01_missile_WE_17,
			P01_missile_WE_18,
			P01_missile_WE_19,
			P01_missile_WE_20,
			P01_Homing_Wiz_lv03_01,
			P01_Homing_Wiz_lv03_02,
			P01_Homing_Wiz_lv03_03,
			P01_Homing_Wiz_lv03_04,
			P01_Homing_Wiz_lv03_05,
			P01_Homing_Wiz_lv03_06,
			P01_Homing_Wiz_lv03_07,
			P01_Homing_Wiz_lv03_08,
			P01_Mine_1,
			P01_Mine_2,
			P01_Boomer_Torpedo_1,
			P01_Stun_01,
			p01_skill_spawn_Dummy,
			P01_CBoom_1,
			P01_CBoom_2,
			E01_Huge_needle_1,
			E01_Huge_needle_2,
			E01_Gas_LV01_1,
			E01_Gas_LV01_2,
			E01_teeth_LV01,
			E01_teeth_LV02,
			E01_Egg_porter_1,
			E01_Egg_porter_2,
			E01_Egg_porter_3,
			E01_Egg_porter_4,
			E01_Egg_Mother_1,
			E01_Egg_Mother_2,
			E01_Egg_Mother_3,
			E01_Egg_Mother_4,
			E01_Egg_Mother_5,
			E01_Egg_Mother_6,
			E01_Egg_Mother_7,
			E01_Egg_Mother_8,
			E01_needlefly_Lv01_1,
			E01_needlefly_Lv01_2,
			E01_needlefly_Lv01_3,
			E01_needlefly_Lv01_4,
			E01_needlefly_Lv01_5,
			E01_needlefly_Lv01_6,
			E01_needlefly_Lv02_1,
			E01_needlefly_Lv02_2,
			E01_needlefly_Lv02_3,
			E01_needlefly_Lv02_4,
			E01_needlefly_Lv02_5,
			E01_needlefly_Lv02_6,
			E01_EggPorts_1,
			E01_Stun_01,
			E01_Stun_02,
			E01_Stun_03,
			E02_Torpedo_LV01_1,
			E02_Torpedo_LV01_2,
			E02_Torpedo_LV02_1,
			E02_Torpedo_LV02_2,
			E02_Torpedo_LV03_1,
			E02_Torpedo_LV03_2,
			E02_Torpedo_LV04_1,
			E02_Torpedo_LV04_2,
			E02_Torpedo_LV05_1,
			E02_Torpedo_LV05_2,
			E02_Torpedo_LV06_1,
			E02_Torpedo_LV06_2,
			E02_missile_LV01_1,
			E02_missile_LV01_2,
			E02_missile_LV01_3,
			E02_missile_LV01_4,
			E02_missile_LV02_1,
			E02_missile_LV02_2,
			E02_missile_LV02_3,
			E02_missile_LV02_4,
			E02_missile_LV03_1,
			E02_missile_LV03_2,
			E02_missile_LV03_3,
			E02_missile_LV03_4,
			E02_missile_LV04_1,
			E02_missile_LV04_2,
			E02_missile_LV04_3,
			E02_missile_LV04_4,
			E02_missile_LV05_1,
			E02_missile_LV05_2,
			E02_missile_LV05_3,
			E02_missile_LV05_4,
			E02_missile_LV06_1,
			E02_missile_LV06_2,
			E02_missile_LV06_3,
			E02_missile_LV06_4,
			E02_Cboom_LV03_1,
			P01_Guide_NomalATK_Pcc,
			P01_Guide_NomalATK_FF,
			P01_Guide_NomalATK_DD,
			P01_Guide_NomalATK_BB,
			P01_Guide_NomalATK_SC,
		};
		/// <summary>
		/// Rows are kept in the order AddRowGeneric received them. That order is what the rowIds
		/// positions refer to.
		/// </summary>
		public List<LauncherAttackRow> Rows = new List<LauncherAttackRow>();

		/// <summary>
		/// Expects at least 20 entries in column order; a shorter list throws
		/// ArgumentOutOfRangeException before anything is added, and extra entries are ignored.
		/// Rows are only appended, so loading again without Clear leaves the earlier rows at the
		/// front, and the enum positions keep pointing at those older rows.
		/// </summary>
		public override void AddRowGeneric(List<string> input){
			this.Rows.Add(new LauncherAttackRow(input[0], input[1], input[2], input[3], input[4], input[5], input[6], input[7], input[8], input[9], input[10], input[11], input[12], input[13], input[14], input[15], input[16], input[17], input[18], input[19]));
		}
		/** Clear out the table in memory */
		 
		public override void Clear(){ 
			// Empties the list. Until rows are added again, every GetRow call returns null.
			Rows.Clear();
		}
		  
		

		/** Row Getter */
		public LauncherAttackRow GetRow( rowIds rowID  ){
			// Stays null when the position has no loaded row.
			LauncherAttackRow tmp = null;
			try{
				// Positional lookup: P01_Torpedo_V2_ATKer_01 is 0 and reads Rows[0], and
				// P01_missile_V2_1 is 10 and reads Rows[10]. If fewer than 11 rows are loaded, the
				// list throws, the catch swallows it and null is returned.
				tmp = Rows[((int)rowID)];
			}catch(System.ArgumentOutOfRangeException ex){}
			return tmp;
		}
		/** Row Getter */
		public LauncherAttackRow GetRow( string rowString  ){
			// Stays null for an unknown name, a null argument or a position past the loaded rows.
			LauncherAttackRow tmp = null;
			try{
				// Enum.Parse matches names case-sensitively, so "p01_mine_1" is rejected while
				// "P01_Mine_1" resolves to its position. It also accepts numeric text, so "3"
				// reads Rows[3] directly.
				tmp = Rows[((int)System.Enum.Parse(typeof(LauncherAttack.rowIds),rowString))];
			}catch(System.ArgumentException ex){}
			return tmp;
		}
	}
}
