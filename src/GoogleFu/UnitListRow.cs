/*
 * Holds one row of a unit table as typed public fields, built from 51 raw text cells handed to the
 * constructor in a fixed column order. The constructor handles text cells by type. Text columns
 * are copied, and whole-number, float and boolean columns go through TryParse with a 0, 0F or
 * false fallback. Color columns are split into three or four float channels. After construction
 * the row is read back as text in three ways: by position through Length, the indexer and
 * GetStringDataByIndex; by column name through GetStringData; or all at once through ToString. The
 * same column order appears in the fields, the constructor parameters, the index switch and
 * ToString, so adding or moving a column means updating all of them together with Length.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace GoogleFu {
	/// <summary>
	/// Marked serializable so Unity can store rows in serialized data; Unity serializes the public
	/// fields below, including the Color structs, while static members such as columnIndexDic are
	/// not part of that data.
	/// </summary>
	[System.Serializable]
	public class UnitListRow {
		#region Variables
		/// <summary>
		/// Column 0. Fields are declared in column order, the same order as the constructor
		/// parameters, the GetStringDataByIndex cases and the ToString output; _PREFABPATH is
		/// column 50.
		/// </summary>
		public string _UNITNAME; 
		public string _GRADE; 
		/// <summary>
		/// Whole-number columns such as this one, _INITMOVETYPE and _SHIPCONTROLTYPE are parsed
		/// with int.TryParse, so a cell like "1.0" fails and leaves 0.
		/// </summary>
		public int _SIDE; 
		/// <summary>
		/// Float columns hold whatever the cell parsed to; no range check is applied, so negative
		/// or out-of-scale values pass through unchanged.
		/// </summary>
		public float _DESTROYRECOVERTIME; 
		public float _BUILDNEEDRESOURCE; 
		public float _BUILDTIME; 
		public float _NEEDENERGYFORWARP; 
		public float _WARPEFFECTSCALE; 
		public float _DESTROYEFFECTSCALE; 
		public float _DESTROYDELAYFROMEFFECT; 
		public string _DESTROYEFFECT; 
		public float _HITEFFECTSCALE; 
		public float _HEALTHPOINT; 
		public float _MAXHEALTHPOINT; 
		public float _SHIELDPOINT; 
		public float _MAXSHIELDPOINT; 
		public float _SHIELDGENAMOUNT; 
		public float _DEFENCE; 
		public float _AVOIDRATE; 
		public float _MAXENERGYPOINT; 
		public float _ENERGYREGENPOINTPERTICK; 
		public float _SEEKRANGE; 
		/// <summary>
		/// Boolean columns take what bool.TryParse accepts, "true" or "false" in any letter case;
		/// cells such as "1" or "yes" become false.
		/// </summary>
		public bool _INDIRECTDAMAGE; 
		public string _SHIPRANGECIRCLELINK; 
		public float _MOVESPEED; 
		public float _ROTATESPEED; 
		public float _ACCELERATION; 
		public float _DECELERATION; 
		public int _INITMOVETYPE; 
		public float _TOUCHMULTIPLY; 
		public int _SHIPCONTROLTYPE; 
		public bool _ISCHECKSKILLTAB; 
		public float _HULLMINALPHAHPPERCENT; 
		public float _HPBARLINESCALE; 
		/// <summary>
		/// Color columns are filled channel by channel in the constructor from comma- or
		/// space-separated text, and channels are stored exactly as parsed, so a cell of "255,0,0"
		/// gives r = 255 rather than 1.
		/// </summary>
		public Color _HPBARLINECOLOR; 
		public Color _HPBARLINECOLORINCOMBAT; 
		public Color _HPBARFILLCOLOR; 
		public float _HPBARALPHA; 
		public Color _SHIELDGAGEFILLCOLOR; 
		public Color _ENERGYGAGEFILLCOLOR; 
		public float _DAMAGENUMBERSHOWDURATION; 
		public Color _NORMALHITDAMAGENUMBERCOLOR; 
		public Color _SHIELDHITDAMAGENUMBERCOLOR; 
		public string _SKILLLINK; 
		public string _NORMALATTACKLINK; 
		public string _LASERATTACKLINK; 
		public string _LAUNCHERATTACKLINK; 
		public string _PROXIMITYATTACKLINK; 
		public string _FIGHTERCONTROLLINK; 
		public string _REPAIRLINK; 
		public string _PREFABPATH; 
		#endregion
		#region ColumnIndexDic
		private static Dictionary<string, int> columnIndexDic;
		#endregion
		/// <summary>
		/// Takes every cell as raw text in column order and converts each in turn. Scalar columns
		/// never throw on bad input: they fall back to 0, 0F or false, and a null numeric or
		/// boolean cell falls back the same way because TryParse returns false for null. A null
		/// text cell is stored as null. A null color cell throws at its Split call.
		/// </summary>
		public UnitListRow(string __UNITNAME, string __GRADE, string __SIDE, string __DESTROYRECOVERTIME, string __BUILDNEEDRESOURCE, string __BUILDTIME, string __NEEDENERGYFORWARP, string __WARPEFFECTSCALE, string __DESTROYEFFECTSCALE, string __DESTROYDELAYFROMEFFECT, string __DESTROYEFFECT, string __HITEFFECTSCALE, string __HEALTHPOINT, string __MAXHEALTHPOINT, string __SHIELDPOINT, string __MAXSHIELDPOINT, string __SHIELDGENAMOUNT, string __DEFENCE, string __AVOIDRATE, string __MAXENERGYPOINT, string __ENERGYREGENPOINTPERTICK, string __SEEKRANGE, string __INDIRECTDAMAGE, string __SHIPRANGECIRCLELINK, string __MOVESPEED, string __ROTATESPEED, string __ACCELERATION, string __DECELERATION, string __INITMOVETYPE, string __TOUCHMULTIPLY, string __SHIPCONTROLTYPE, string __ISCHECKSKILLTAB, string __HULLMINALPHAHPPERCENT, string __HPBARLINESCALE, string __HPBARLINECOLOR, string __HPBARLINECOLORINCOMBAT, string __HPBARFILLCOLOR, string __HPBARALPHA, string __SHIELDGAGEFILLCOLOR, string __ENERGYGAGEFILLCOLOR, string __DAMAGENUMBERSHOWDURATION, string __NORMALHITDAMAGENUMBERCOLOR, string __SHIELDHITDAMAGENUMBERCOLOR, string __SKILLLINK, string __NORMALATTACKLINK, string __LASERATTACKLINK, string __LAUNCHERATTACKLINK, string __PROXIMITYATTACKLINK, string __FIGHTERCONTROLLINK, string __REPAIRLINK, string __PREFABPATH) {
			_UNITNAME = __UNITNAME;
			_GRADE = __GRADE;
			int _temp_SIDE;
			// TryParse reports failure instead of throwing; on failure its out value is ignored
			// and the field gets an explicit zero.
			if(int.TryParse(__SIDE, out _temp_SIDE)){
				_SIDE = _temp_SIDE;
			} else {
				_SIDE = 	0	;
			}
			float _temp_DESTROYRECOVERTIME;
			// float.TryParse without a format provider uses the current culture, so the same cell
			// text can parse to a different number, or fail and give 0, on a machine whose culture
			// uses a comma as the decimal separator.
			if(float.TryParse(__DESTROYRECOVERTIME, out _temp_DESTROYRECOVERTIME)){
				_DESTROYRECOVERTIME = _temp_DESTROYRECOVERTIME;
			} else {
				_DESTROYRECOVERTIME = 	0F	;
			}
			float _temp_BUILDNEEDRESOURCE;
			if(float.TryParse(__BUILDNEEDRESOURCE, out _temp_BUILDNEEDRESOURCE)){
				_BUILDNEEDRESOURCE = _temp_BUILDNEEDRESOURCE;
			} else {
				_BUILDNEEDRESOURCE = 	0F	;
			}
			float _temp_BUILDTIME;
			if(float.TryParse(__BUILDTIME, out _temp_BUILDTIME)){
				_BUILDTIME = _temp_BUILDTIME;
			} else {
				_BUILDTIME = 	0F	;
			}
			float _temp_NEEDENERGYFORWARP;
			if(float.TryParse(__NEEDENERGYFORWARP, out _temp_NEEDENERGYFORWARP)){
				_NEEDENERGYFORWARP = _temp_NEEDENERGYFORWARP;
			} else {
				_NEEDENERGYFORWARP = 	0F	;
			}
			float _temp_WARPEFFECTSCALE;
			if(float.TryParse(__WARPEFFECTSCALE, out _temp_WARPEFFECTSCALE)){
				_WARPEFFECTSCALE = _temp_WARPEFFECTSCALE;
			} else {
				_WARPEFFECTSCALE = 	0F	;
			}
			float _temp_DESTROYEFFECTSCALE;
			if(float.TryParse(__DESTROYEFFECTSCALE, out _temp_DESTROYEFFECTSCALE)){
				_DESTROYEFFECTSCALE = _temp_DESTROYEFFECTSCALE;
			} else {
				_DESTROYEFFECTSCALE = 	0F	;
			}
			float _temp_DESTROYDELAYFROMEFFECT;
			if(float.TryParse(__DESTROYDELAYFROMEFFECT, out _temp_DESTROYDELAYFROMEFFECT)){
				_DESTROYDELAYFROMEFFECT = _temp_DESTROYDELAYFROMEFFECT;
			} else {
				_DESTROYDELAYFROMEFFECT = 	0F	;
			}
			// Text columns are copied as-is, with no trimming and no null check.
			_DESTROYEFFECT = __DESTROYEFFECT;
			float _temp_HITEFFECTSCALE;
			if(float.TryParse(__HITEFFECTSCALE, out _temp_HITEFFECTSCALE)){
				_HITEFFECTSCALE = _temp_HITEFFECTSCALE;
			} else {
				_HITEFFECTSCALE = 	0F	;
			}
			float _temp_HEALTHPOINT;
			if(float.TryParse(__HEALTHPOINT, out _temp_HEALTHPOINT)){
				_HEALTHPOINT = _temp_HEALTHPOINT;
			} else {
				_HEALTHPOINT = 	0F	;
			}
			float _temp_MAXHEALTHPOINT;
			if(float.TryParse(__MAXHEALTHPOINT, out _temp_MAXHEALTHPOINT)){
				_MAXHEALTHPOINT = _temp_MAXHEALTHPOINT;
			} else {
				_MAXHEALTHPOINT = 	0F	;
			}
			float _temp_SHIELDPOINT;
			if(float.TryParse(__SHIELDPOINT, out _temp_SHIELDPOINT)){
				_SHIELDPOINT = _temp_SHIELDPOINT;
			} else {
				_SHIELDPOINT = 	0F	;
			}
			float _temp_MAXSHIELDPOINT;
			if(float.TryParse(__MAXSHIELDPOINT, out _temp_MAXSHIELDPOINT)){
				_MAXSHIELDPOINT = _temp_MAXSHIELDPOINT;
			} else {
				_MAXSHIELDPOINT = 	0F	;
			}
			float _temp_SHIELDGENAMOUNT;
			if(float.TryParse(__SHIELDGENAMOUNT, out _temp_SHIELDGENAMOUNT)){
				_SHIELDGENAMOUNT = _temp_SHIELDGENAMOUNT;
			} else {
				_SHIELDGENAMOUNT = 	0F	;
			}
			float _temp_DEFENCE;
			if(float.TryParse(__DEFENCE, out _temp_DEFENCE)){
				_DEFENCE = _temp_DEFENCE;
			} else {
				_DEFENCE = 	0F	;
			}
			float _temp_AVOIDRATE;
			if(float.TryParse(__AVOIDRATE, out _temp_AVOIDRATE)){
				_AVOIDRATE = _temp_AVOIDRATE;
			} else {
				_AVOIDRATE = 	0F	;
			}
			float _temp_MAXENERGYPOINT;
			if(float.TryParse(__MAXENERGYPOINT, out _temp_MAXENERGYPOINT)){
				_MAXENERGYPOINT = _temp_MAXENERGYPOINT;
			} else {
				_MAXENERGYPOINT = 	0F	;
			}
			float _temp_ENERGYREGENPOINTPERTICK;
			if(float.TryParse(__ENERGYREGENPOINTPERTICK, out _temp_ENERGYREGENPOINTPERTICK)){
				_ENERGYREGENPOINTPERTICK = _temp_ENERGYREGENPOINTPERTICK;
			} else {
				_ENERGYREGENPOINTPERTICK = 	0F	;
			}
			float _temp_SEEKRANGE;
			if(float.TryParse(__SEEKRANGE, out _temp_SEEKRANGE)){
				_SEEKRANGE = _temp_SEEKRANGE;
			} else {
				_SEEKRANGE = 	0F	;
			}
			bool _temp_INDIRECTDAMAGE;
			// bool.TryParse trims surrounding whitespace and ignores case, so " TRUE " gives true,
			// while an empty cell gives false.
			if(bool.TryParse(__INDIRECTDAMAGE, out _temp_INDIRECTDAMAGE)){
				_INDIRECTDAMAGE = _temp_INDIRECTDAMAGE;
			} else {
				_INDIRECTDAMAGE = 	false	;
			}
			_SHIPRANGECIRCLELINK = __SHIPRANGECIRCLELINK;
			float _temp_MOVESPEED;
			if(float.TryParse(__MOVESPEED, out _temp_MOVESPEED)){
				_MOVESPEED = _temp_MOVESPEED;
			} else {
				_MOVESPEED = 	0F	;
			}
			float _temp_ROTATESPEED;
			if(float.TryParse(__ROTATESPEED, out _temp_ROTATESPEED)){
				_ROTATESPEED = _temp_ROTATESPEED;
			} else {
				_ROTATESPEED = 	0F	;
			}
			float _temp_ACCELERATION;
			if(float.TryParse(__ACCELERATION, out _temp_ACCELERATION)){
				_ACCELERATION = _temp_ACCELERATION;
			} else {
				_ACCELERATION = 	0F	;
			}
			float _temp_DECELERATION;
			if(float.TryParse(__DECELERATION, out _temp_DECELERATION)){
				_DECELERATION = _temp_DECELERATION;
			} else {
				_DECELERATION = 	0F	;
			}
			int _temp_INITMOVETYPE;
			if(int.TryParse(__INITMOVETYPE, out _temp_INITMOVETYPE)){
				_INITMOVETYPE = _temp_INITMOVETYPE;
			} else {
				_INITMOVETYPE = 	0	;
			}
			float _temp_TOUCHMULTIPLY;
			if(float.TryParse(__TOUCHMULTIPLY, out _temp_TOUCHMULTIPLY)){
				_TOUCHMULTIPLY = _temp_TOUCHMULTIPLY;
			} else {
				_TOUCHMULTIPLY = 	0F	;
			}
			int _temp_SHIPCONTROLTYPE;
			if(int.TryParse(__SHIPCONTROLTYPE, out _temp_SHIPCONTROLTYPE)){
				_SHIPCONTROLTYPE = _temp_SHIPCONTROLTYPE;
			} else {
				_SHIPCONTROLTYPE = 	0	;
			}
			bool _temp_ISCHECKSKILLTAB;
			if(bool.TryParse(__ISCHECKSKILLTAB, out _temp_ISCHECKSKILLTAB)){
				_ISCHECKSKILLTAB = _temp_ISCHECKSKILLTAB;
			} else {
				_ISCHECKSKILLTAB = 	false	;
			}
			float _temp_HULLMINALPHAHPPERCENT;
			if(float.TryParse(__HULLMINALPHAHPPERCENT, out _temp_HULLMINALPHAHPPERCENT)){
				_HULLMINALPHAHPPERCENT = _temp_HULLMINALPHAHPPERCENT;
			} else {
				_HULLMINALPHAHPPERCENT = 	0F	;
			}
			float _temp_HPBARLINESCALE;
			if(float.TryParse(__HPBARLINESCALE, out _temp_HPBARLINESCALE)){
				_HPBARLINESCALE = _temp_HPBARLINESCALE;
			} else {
				_HPBARLINESCALE = 	0F	;
			}
			// The color text is split on both ',' and ' ' with empty pieces dropped, so "1, 0.5,
			// 0" and "1 0.5 0" each give three pieces, and "1,,0.5, 0, 1" gives four.
			string[] _temp_HPBARLINECOLOR;
			_temp_HPBARLINECOLOR = (__HPBARLINECOLOR).Split(", ".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
			// Any piece count other than 3 or 4, including an empty cell that gives zero pieces,
			// sets r, g and b to 0; alpha is not assigned on this path.
			if(_temp_HPBARLINECOLOR.Length!=3 && _temp_HPBARLINECOLOR.Length!=4) {
				_HPBARLINECOLOR.r = 0;
				_HPBARLINECOLOR.g = 0;
				_HPBARLINECOLOR.b = 0;
				if(_temp_HPBARLINECOLOR.Length==4) {
					_HPBARLINECOLOR.a = 0;
				}
			} else {
				float[] _DATA;
				// The buffer starts as all zeros, so a piece that fails to parse leaves its
				// channel at 0: "1, x, 0.5" gives r = 1, g = 0, b = 0.5.
				_DATA = new float[_temp_HPBARLINECOLOR.Length];
				for(int i=0;i<_temp_HPBARLINECOLOR.Length;i++){
					float _temp_DATA;
					// Each piece goes through the same culture-dependent float.TryParse as the
					// scalar float columns.
					if(float.TryParse(_temp_HPBARLINECOLOR[i], out _temp_DATA)) {
						_DATA[i] = _temp_DATA;
					}
				}
				// The writes go straight into the Color struct stored in this row's field, one
				// channel at a time.
				_HPBARLINECOLOR.r = _DATA[0];
				_HPBARLINECOLOR.g = _DATA[1];
				_HPBARLINECOLOR.b = _DATA[2];
				// Alpha is written only when there are four pieces; with three it keeps the zero
				// of a freshly constructed row's Color field, so "1,1,1" yields RGBA 1, 1, 1, 0.
				if(_temp_HPBARLINECOLOR.Length==4) {
					_HPBARLINECOLOR.a = _DATA[3];
				}
			}
			// Same split-and-parse steps as _HPBARLINECOLOR, with the same zero fallbacks and the
			// same three-or-four piece rule.
			string[] _temp_HPBARLINECOLORINCOMBAT;
			_temp_HPBARLINECOLORINCOMBAT = (__HPBARLINECOLORINCOMBAT).Split(", ".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
			if(_temp_HPBARLINECOLORINCOMBAT.Length!=3 && _temp_HPBARLINECOLORINCOMBAT.Length!=4) {
				_HPBARLINECOLORINCOMBAT.r = 0;
				_HPBARLINECOLORINCOMBAT.g = 0;
				_HPBARLINECOLORINCOMBAT.b = 0;
				if(_temp_HPBARLINECOLORINCOMBAT.Length==4) {
					_HPBARLINECOLORINCOMBAT.a = 0;
				}
			} else {
				float[] _DATA;
				_DATA = new float[_temp_HPBARLINECOLORINCOMBAT.Length];
				for(int i=0;i<_temp_HPBARLINECOLORINCOMBAT.Length;i++){
					float _temp_DATA;
					if(float.TryParse(_temp_HPBARLINECOLORINCOMBAT[i], out _temp_DATA)) {
						_DATA[i] = _temp_DATA;
					}
				}
				_HPBARLINECOLORINCOMBAT.r = _DATA[0];
				_HPBARLINECOLORINCOMBAT.g = _DATA[1];
				_HPBARLINECOLORINCOMBAT.b = _DATA[2];
				if(_temp_HPBARLINECOLORINCOMBAT.Length==4) {
					_HPBARLINECOLORINCOMBAT.a = _DATA[3];
				}
			}
			// Same color parsing as above; a malformed cell zeroes only r, g and b.
			string[] _temp_HPBARFILLCOLOR;
			_temp_HPBARFILLCOLOR = (__HPBARFILLCOLOR).Split(", ".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
			if(_temp_HPBARFILLCOLOR.Length!=3 && _temp_HPBARFILLCOLOR.Length!=4) {
				_HPBARFILLCOLOR.r = 0;
				_HPBARFILLCOLOR.g = 0;
				_HPBARFILLCOLOR.b = 0;
				if(_temp_HPBARFILLCOLOR.Length==4) {
					_HPBARFILLCOLOR.a = 0;
				}
			} else {
				float[] _DATA;
				_DATA = new float[_temp_HPBARFILLCOLOR.Length];
				for(int i=0;i<_temp_HPBARFILLCOLOR.Length;i++){
					float _temp_DATA;
					if(float.TryParse(_temp_HPBARFILLCOLOR[i], out _temp_DATA)) {
						_DATA[i] = _temp_DATA;
					}
				}
				_HPBARFILLCOLOR.r = _DATA[0];
				_HPBARFILLCOLOR.g = _DATA[1];
				_HPBARFILLCOLOR.b = _DATA[2];
				if(_temp_HPBARFILLCOLOR.Length==4) {
					_HPBARFILLCOLOR.a = _DATA[3];
				}
			}
			// A scalar float between color columns; its position here must follow the parameter
			// list, because the constructor converts cells strictly in that order.
			float _temp_HPBARALPHA;
			if(float.TryParse(__HPBARALPHA, out _temp_HPBARALPHA)){
				_HPBARALPHA = _temp_HPBARALPHA;
			} else {
				_HPBARALPHA = 	0F	;
			}
			// Same color parsing as above, applied to the shield gauge fill.
			string[] _temp_SHIELDGAGEFILLCOLOR;
			_temp_SHIELDGAGEFILLCOLOR = (__SHIELDGAGEFILLCOLOR).Split(", ".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
			if(_temp_SHIELDGAGEFILLCOLOR.Length!=3 && _temp_SHIELDGAGEFILLCOLOR.Length!=4) {
				_SHIELDGAGEFILLCOLOR.r = 0;
				_SHIELDGAGEFILLCOLOR.g = 0;
				_SHIELDGAGEFILLCOLOR.b = 0;
				if(_temp_SHIELDGAGEFILLCOLOR.Length==4) {
					_SHIELDGAGEFILLCOLOR.a = 0;
				}
			} else {
				float[] _DATA;
				_DATA = new float[_temp_SHIELDGAGEFILLCOLOR.Length];
				for(int i=0;i<_temp_SHIELDGAGEFILLCOLOR.Length;i++){
					float _temp_DATA;
					if(float.TryParse(_temp_SHIELDGAGEFILLCOLOR[i], out _temp_DATA)) {
						_DATA[i] = _temp_DATA;
					}
				}
				_SHIELDGAGEFILLCOLOR.r = _DATA[0];
				_SHIELDGAGEFILLCOLOR.g = _DATA[1];
				_SHIELDGAGEFILLCOLOR.b = _DATA[2];
				if(_temp_SHIELDGAGEFILLCOLOR.Length==4) {
					_SHIELDGAGEFILLCOLOR.a = _DATA[3];
				}
			}
			// Same color parsing as above, applied to the energy gauge fill.
			string[] _temp_ENERGYGAGEFILLCOLOR;
			_temp_ENERGYGAGEFILLCOLOR = (__ENERGYGAGEFILLCOLOR).Split(", ".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
			if(_temp_ENERGYGAGEFILLCOLOR.Length!=3 && _temp_ENERGYGAGEFILLCOLOR.Length!=4) {
				_ENERGYGAGEFILLCOLOR.r = 0;
				_ENERGYGAGEFILLCOLOR.g = 0;
				_ENERGYGAGEFILLCOLOR.b = 0;
				if(_temp_ENERGYGAGEFILLCOLOR.Length==4) {
					_ENERGYGAGEFILLCOLOR.a = 0;
				}
			} else {
				float[] _DATA;
				_DATA = new float[_temp_ENERGYGAGEFILLCOLOR.Length];
				for(int i=0;i<_temp_ENERGYGAGEFILLCOLOR.Length;i++){
					float _temp_DATA;
					if(float.TryParse(_temp_ENERGYGAGEFILLCOLOR[i], out _temp_DATA)) {
						_DATA[i] = _temp_DATA;
					}
				}
				_ENERGYGAGEFILLCOLOR.r = _DATA[0];
				_ENERGYGAGEFILLCOLOR.g = _DATA[1];
				_ENERGYGAGEFILLCOLOR.b = _DATA[2];
				if(_temp_ENERGYGAGEFILLCOLOR.Length==4) {
					_ENERGYGAGEFILLCOLOR.a = _DATA[3];
				}
			}
			// Plain float column with the usual 0F fallback.
			float _temp_DAMAGENUMBERSHOWDURATION;
			if(float.TryParse(__DAMAGENUMBERSHOWDURATION, out _temp_DAMAGENUMBERSHOWDURATION)){
				_DAMAGENUMBERSHOWDURATION = _temp_DAMAGENUMBERSHOWDURATION;
			} else {
				_DAMAGENUMBERSHOWDURATION = 	0F	;
			}
			// Same color parsing as above; four pieces set alpha, three leave it at zero.
			string[] _temp_NORMALHITDAMAGENUMBERCOLOR;
			_temp_NORMALHITDAMAGENUMBERCOLOR = (__NORMALHITDAMAGENUMBERCOLOR).Split(", ".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
			if(_temp_NORMALHITDAMAGENUMBERCOLOR.Length!=3 && _temp_NORMALHITDAMAGENUMBERCOLOR.Length!=4) {
				_NORMALHITDAMAGENUMBERCOLOR.r = 0;
				_NORMALHITDAMAGENUMBERCOLOR.g = 0;
				_NORMALHITDAMAGENUMBERCOLOR.b = 0;
				if(_temp_NORMALHITDAMAGENUMBERCOLOR.Length==4) {
					_NORMALHITDAMAGENUMBERCOLOR.a = 0;
				}
			} else {
				float[] _DATA;
				_DATA = new float[_temp_NORMALHITDAMAGENUMBERCOLOR.Length];
				for(int i=0;i<_temp_NORMALHITDAMAGENUMBERCOLOR.Length;i++){
					float _temp_DATA;
					if(float.TryParse(_temp_NORMALHITDAMAGENUMBERCOLOR[i], out _temp_DATA)) {
						_DATA[i] = _temp_DATA;
					}
				}
				_NORMALHITDAMAGENUMBERCOLOR.r = _DATA[0];
				_NORMALHITDAMAGENUMBERCOLOR.g = _DATA[1];
				_NORMALHITDAMAGENUMBERCOLOR.b = _DATA[2];
				if(_temp_NORMALHITDAMAGENUMBERCOLOR.Length==4) {
					_NORMALHITDAMAGENUMBERCOLOR.a = _DATA[3];
				}
			}
			// Last color column, parsed the same way as the others.
			string[] _temp_SHIELDHITDAMAGENUMBERCOLOR;
			_temp_SHIELDHITDAMAGENUMBERCOLOR = (__SHIELDHITDAMAGENUMBERCOLOR).Split(", ".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
			if(_temp_SHIELDHITDAMAGENUMBERCOLOR.Length!=3 && _temp_SHIELDHITDAMAGENUMBERCOLOR.Length!=4) {
				_SHIELDHITDAMAGENUMBERCOLOR.r = 0;
				_SHIELDHITDAMAGENUMBERCOLOR.g = 0;
				_SHIELDHITDAMAGENUMBERCOLOR.b = 0;
				if(_temp_SHIELDHITDAMAGENUMBERCOLOR.Length==4) {
					_SHIELDHITDAMAGENUMBERCOLOR.a = 0;
				}
			} else {
				float[] _DATA;
				_DATA = new float[_temp_SHIELDHITDAMAGENUMBERCOLOR.Length];
				for(int i=0;i<_temp_SHIELDHITDAMAGENUMBERCOLOR.Length;i++){
					float _temp_DATA;
					if(float.TryParse(_temp_SHIELDHITDAMAGENUMBERCOLOR[i], out _temp_DATA)) {
						_DATA[i] = _temp_DATA;
					}
				}
				_SHIELDHITDAMAGENUMBERCOLOR.r = _DATA[0];
				_SHIELDHITDAMAGENUMBERCOLOR.g = _DATA[1];
				_SHIELDHITDAMAGENUMBERCOLOR.b = _DATA[2];
				if(_temp_SHIELDHITDAMAGENUMBERCOLOR.Length==4) {
					_SHIELDHITDAMAGENUMBERCOLOR.a = _DATA[3];
				}
			}
			// The remaining link and path columns are plain text stored without validation, so any
			// code that reads them must cope with empty or null values.
			_SKILLLINK = __SKILLLINK;
			_NORMALATTACKLINK = __NORMALATTACKLINK;
			_LASERATTACKLINK = __LASERATTACKLINK;
			_LAUNCHERATTACKLINK = __LAUNCHERATTACKLINK;
			_PROXIMITYATTACKLINK = __PROXIMITYATTACKLINK;
			_FIGHTERCONTROLLINK = __FIGHTERCONTROLLINK;
			_REPAIRLINK = __REPAIRLINK;
			_PREFABPATH = __PREFABPATH;
		}
		/// <summary>
		/// Fixed column count, matching the 51 fields and the index cases 0 to 50; it does not
		/// depend on what the row contains.
		/// </summary>
		public int Length {
			get {
				return 51;
			}
		}
		/// <summary>
		/// Read-only positional access that delegates to GetStringDataByIndex; row[0] gives the
		/// unit name text and row[50] the prefab path.
		/// </summary>
		public string this [int i] {
			get {
				return GetStringDataByIndex(i);
			}
		}
		/// <summary>
		/// Converts one column to text by its position. An index outside 0 to 50 matches no case
		/// and returns the empty string rather than throwing. A text column holding null throws on
		/// its ToString call.
		/// </summary>
		public string GetStringDataByIndex(int index) {
			string _result;
			// Starting from string.Empty is what makes unmatched indexes return an empty string.
			_result = string.Empty;
			switch(index)
			{
			case 0:
			_result = _UNITNAME.ToString();
			break;
			case 1:
			_result = _GRADE.ToString();
			break;
			case 2:
			_result = _SIDE.ToString();
			break;
			// Floats and ints are formatted with the current culture, so the returned text need
			// not match the original cell, for example "1.5" may come back as "1,5".
			case 3:
			_result = _DESTROYRECOVERTIME.ToString();
			break;
			case 4:
			_result = _BUILDNEEDRESOURCE.ToString();
			break;
			case 5:
			_result = _BUILDTIME.ToString();
			break;
			case 6:
			_result = _NEEDENERGYFORWARP.ToString();
			break;
			case 7:
			_result = _WARPEFFECTSCALE.ToString();
			break;
			case 8:
			_result = _DESTROYEFFECTSCALE.ToString();
			break;
			case 9:
			_result = _DESTROYDELAYFROMEFFECT.ToString();
			break;
			case 10:
			_result = _DESTROYEFFECT.ToString();
			break;
			case 11:
			_result = _HITEFFECTSCALE.ToString();
			break;
			case 12:
			_result = _HEALTHPOINT.ToString();
			break;
			case 13:
			_result = _MAXHEALTHPOINT.ToString();
			break;
			case 14:
			_result = _SHIELDPOINT.ToString();
			break;
			case 15:
			_result = _MAXSHIELDPOINT.ToString();
			break;
			case 16:
			_result = _SHIELDGENAMOUNT.ToString();
			break;
			case 17:
			_result = _DEFENCE.ToString();
			break;
			case 18:
			_result = _AVOIDRATE.ToString();
			break;
			case 19:
			_result = _MAXENERGYPOINT.ToString();
			break;
			case 20:
			_result = _ENERGYREGENPOINTPERTICK.ToString();
			break;
			case 21:
			_result = _SEEKRANGE.ToString();
			break;
			// Boolean.ToString gives "True" or "False", which bool.TryParse in the constructor
			// accepts again.
			case 22:
			_result = _INDIRECTDAMAGE.ToString();
			break;
			case 23:
			_result = _SHIPRANGECIRCLELINK.ToString();
			break;
			case 24:
			_result = _MOVESPEED.ToString();
			break;
			case 25:
			_result = _ROTATESPEED.ToString();
			break;
			case 26:
			_result = _ACCELERATION.ToString();
			break;
			case 27:
			_result = _DECELERATION.ToString();
			break;
			case 28:
			_result = _INITMOVETYPE.ToString();
			break;
			case 29:
			_result = _TOUCHMULTIPLY.ToString();
			break;
			case 30:
			_result = _SHIPCONTROLTYPE.ToString();
			break;
			case 31:
			_result = _ISCHECKSKILLTAB.ToString();
			break;
			case 32:
			_result = _HULLMINALPHAHPPERCENT.ToString();
			break;
			case 33:
			_result = _HPBARLINESCALE.ToString();
			break;
			// Colors come back in Unity's "RGBA(r, g, b, a)" form, which does not round-trip:
			// passed back to the constructor it splits into four pieces whose first and last fail
			// to parse, giving r = 0 and a = 0.
			case 34:
			_result = _HPBARLINECOLOR.ToString();
			break;
			case 35:
			_result = _HPBARLINECOLORINCOMBAT.ToString();
			break;
			case 36:
			_result = _HPBARFILLCOLOR.ToString();
			break;
			case 37:
			_result = _HPBARALPHA.ToString();
			break;
			case 38:
			_result = _SHIELDGAGEFILLCOLOR.ToString();
			break;
			case 39:
			_result = _ENERGYGAGEFILLCOLOR.ToString();
			break;
			case 40:
			_result = _DAMAGENUMBERSHOWDURATION.ToString();
			break;
			case 41:
			_result = _NORMALHITDAMAGENUMBERCOLOR.ToString();
			break;
			case 42:
			_result = _SHIELDHITDAMAGENUMBERCOLOR.ToString();
			break;
			case 43:
			_result = _SKILLLINK.ToString();
			break;
			case 44:
			_result = _NORMALATTACKLINK.ToString();
			break;
			case 45:
			_result = _LASERATTACKLINK.ToString();
			break;
			case 46:
			_result = _LAUNCHERATTACKLINK.ToString();
			break;
			case 47:
			_result = _PROXIMITYATTACKLINK.ToString();
			break;
			case 48:
			_result = _FIGHTERCONTROLLINK.ToString();
			break;
			case 49:
			_result = _REPAIRLINK.ToString();
			break;
			case 50:
			_result = _PREFABPATH.ToString();
			break;
			}
			// Returns the converted column, or the empty string when no case matched.
			return _result;
		}
		/// <summary>
		/// Name-based counterpart of GetStringDataByIndex. Names are the field names without the
		/// leading underscore, matched after upper-casing, so "unitName" and "UNITNAME" both select
		/// column 0.
		/// </summary>
		public string GetStringData(string colID) {
			string result;
			result = string.Empty;
			// ToUpper uses the current culture, so under Turkish casing a lower-case name
			// containing 'i' upper-cases to a dotted capital and misses its case. A null colID
			// throws here.
			switch(colID.ToUpper()) {
				case "UNITNAME":
					result = _UNITNAME.ToString();
					break;
				case "GRADE":
					result = _GRADE.ToString();
					break;
				case "SIDE":
					result = _SIDE.ToString();
					break;
				case "DESTROYRECOVERTIME":
					result = _DESTROYRECOVERTIME.ToString();
					break;
				case "BUILDNEEDRESOURCE":
					result = _BUILDNEEDRESOURCE.ToString();
					break;
				case "BUILDTIME":
					result = _BUILDTIME.ToString();
					break;
				case "NEEDENERGYFORWARP":
					result = _NEEDENERGYFORWARP.ToString();
					break;
				case "WARPEFFECTSCALE":
					result = _WARPEFFECTSCALE.ToString();
					break;
				case "DESTROYEFFECTSCALE":
					result = _DESTROYEFFECTSCALE.ToString();
					break;
				case "DESTROYDELAYFROMEFFECT":
					result = _DESTROYDELAYFROMEFFECT.ToString();
					break;
				case "DESTROYEFFECT":
					result = _DESTROYEFFECT.ToString();
					break;
				case "HITEFFECTSCALE":
					result = _HITEFFECTSCALE.ToString();
					break;
				case "HEALTHPOINT":
					result = _HEALTHPOINT.ToString();
					break;
				case "MAXHEALTHPOINT":
					result = _MAXHEALTHPOINT.ToString();
					break;
				case "SHIELDPOINT":
					result = _SHIELDPOINT.ToString();
					break;
				case "MAXSHIELDPOINT":
					result = _MAXSHIELDPOINT.ToString();
					break;
				case "SHIELDGENAMOUNT":
					result = _SHIELDGENAMOUNT.ToString();
					break;
				case "DEFENCE":
					result = _DEFENCE.ToString();
					break;
				case "AVOIDRATE":
					result = _AVOIDRATE.ToString();
					break;
				case "MAXENERGYPOINT":
					result = _MAXENERGYPOINT.ToString();
					break;
				case "ENERGYREGENPOINTPERTICK":
					result = _ENERGYREGENPOINTPERTICK.ToString();
					break;
				case "SEEKRANGE":
					result = _SEEKRANGE.ToString();
					break;
				case "INDIRECTDAMAGE":
					result = _INDIRECTDAMAGE.ToString();
					break;
				case "SHIPRANGECIRCLELINK":
					result = _SHIPRANGECIRCLELINK.ToString();
					break;
				case "MOVESPEED":
					result = _MOVESPEED.ToString();
					break;
				case "ROTATESPEED":
					result = _ROTATESPEED.ToString();
					break;
				case "ACCELERATION":
					result = _ACCELERATION.ToString();
					break;
				case "DECELERATION":
					result = _DECELERATION.ToString();
					break;
				case "INITMOVETYPE":
					result = _INITMOVETYPE.ToString();
					break;
				case "TOUCHMULTIPLY":
					result = _TOUCHMULTIPLY.ToString();
					break;
				case "SHIPCONTROLTYPE":
					result = _SHIPCONTROLTYPE.ToString();
					break;
				case "ISCHECKSKILLTAB":
					result = _ISCHECKSKILLTAB.ToString();
					break;
				case "HULLMINALPHAHPPERCENT":
					result = _HULLMINALPHAHPPERCENT.ToString();
					break;
				case "HPBARLINESCALE":
					result = _HPBARLINESCALE.ToString();
					break;
				case "HPBARLINECOLOR":
					result = _HPBARLINECOLOR.ToString();
					break;
				case "HPBARLINECOLORINCOMBAT":
					result = _HPBARLINECOLORINCOMBAT.ToString();
					break;
				case "HPBARFILLCOLOR":
					result = _HPBARFILLCOLOR.ToString();
					break;
				case "HPBARALPHA":
					result = _HPBARALPHA.ToString();
					break;
				case "SHIELDGAGEFILLCOLOR":
					result = _SHIELDGAGEFILLCOLOR.ToString();
					break;
				case "ENERGYGAGEFILLCOLOR":
					result = _ENERGYGAGEFILLCOLOR.ToString();
					break;
				case "DAMAGENUMBERSHOWDURATION":
					result = _DAMAGENUMBERSHOWDURATION.ToString();
					break;
				case "NORMALHITDAMAGENUMBERCOLOR":
					result = _NORMALHITDAMAGENUMBERCOLOR.ToString();
					break;
				case "SHIELDHITDAMAGENUMBERCOLOR":
					result = _SHIELDHITDAMAGENUMBERCOLOR.ToString();
					break;
				case "SKILLLINK":
					result = _SKILLLINK.ToString();
					break;
				case "NORMALATTACKLINK":
					result = _NORMALATTACKLINK.ToString();
					break;
				case "LASERATTACKLINK":
					result = _LASERATTACKLINK.ToString();
					break;
				case "LAUNCHERATTACKLINK":
					result = _LAUNCHERATTACKLINK.ToString();
					break;
				case "PROXIMITYATTACKLINK":
					result = _PROXIMITYATTACKLINK.ToString();
					break;
				case "FIGHTERCONTROLLINK":
					result = _FIGHTERCONTROLLINK.ToString();
					break;
				case "REPAIRLINK":
					result = _REPAIRLINK.ToString();
					break;
				case "PREFABPATH":
					result = _PREFABPATH.ToString();
					break;
			}
			// An unknown name returns the empty string, which looks the same as a text column that
			// holds an empty value.
			return result;
		}
		/// <summary>
		/// Builds a dump of all 51 columns in column order, each as "{NAME : value} ", for example
		/// "{UNITNAME : Scout} {GRADE : A} ". It uses the same per-type formatting as
		/// GetStringDataByIndex and throws in the same way when a text column is null.
		/// </summary>
		public override string ToString () {
			string str = string.Empty;
			str += "{UNITNAME : " + _UNITNAME.ToString() + "} ";
			str += "{GRADE : " + _GRADE.ToString() + "} ";
			str += "{SIDE : " + _SIDE.ToString() + "} ";
			str += "{DESTROYRECOVERTIME : " + _DESTROYRECOVERTIME.ToString() + "} ";
			str += "{BUILDNEEDRESOURCE : " + _BUILDNEEDRESOURCE.ToString() + "} ";
			str += "{BUILDTIME : " + _BUILDTIME.ToString() + "} ";
			str += "{NEEDENERGYFORWARP : " + _NEEDENERGYFORWARP.ToString() + "} ";
			str += "{WARPEFFECTSCALE : " + _WARPEFFECTSCALE.ToString() + "} ";
			str += "{DESTROYEFFECTSCALE : " + _DESTROYEFFECTSCALE.ToString() + "} ";
			str += "{DESTROYDELAYFROMEFFECT : " + _DESTROYDELAYFROMEFFECT.ToString() + "} ";
			str += "{DESTROYEFFECT : " + _DESTROYEFFECT.ToString() + "} ";
			str += "{HITEFFECTSCALE : " + _HITEFFECTSCALE.ToString() + "} ";
			str += "{HEALTHPOINT : " + _HEALTHPOINT.ToString() + "} ";
			str += "{MAXHEALTHPOINT : " + _MAXHEALTHPOINT.ToString() + "} ";
			str += "{SHIELDPOINT : " + _SHIELDPOINT.ToString() + "} ";
			str += "{MAXSHIELDPOINT : " + _MAXSHIELDPOINT.ToString() + "} ";
			str += "{SHIELDGENAMOUNT : " + _SHIELDGENAMOUNT.ToString() + "} ";
			str += "{DEFENCE : " + _DEFENCE.ToString() + "} ";
			str += "{AVOIDRATE : " + _AVOIDRATE.ToString() + "} ";
			str += "{MAXENERGYPOINT : " + _MAXENERGYPOINT.ToString() + "} ";
			str += "{ENERGYREGENPOINTPERTICK : " + _ENERGYREGENPOINTPERTICK.ToString() + "} ";
			str += "{SEEKRANGE : " + _SEEKRANGE.ToString() + "} ";
			str += "{INDIRECTDAMAGE : " + _INDIRECTDAMAGE.ToString() + "} ";
			str += "{SHIPRANGECIRCLELINK : " + _SHIPRANGECIRCLELINK.ToString() + "} ";
			str += "{MOVESPEED : " + _MOVESPEED.ToString() + "} ";
			str += "{ROTATESPEED : " + _ROTATESPEED.ToString() + "} ";
			str += "{ACCELERATION : " + _ACCELERATION.ToString() + "} ";
			str += "{DECELERATION : " + _DECELERATION.ToString() + "} ";
			str += "{INITMOVETYPE : " + _INITMOVETYPE.ToString() + "} ";
			str += "{TOUCHMULTIPLY : " + _TOUCHMULTIPLY.ToString() + "} ";
			str += "{SHIPCONTROLTYPE : " + _SHIPCONTROLTYPE.ToString() + "} ";
			str += "{ISCHECKSKILLTAB : " + _ISCHECKSKILLTAB.ToString() + "} ";
			str += "{HULLMINALPHAHPPERCENT : " + _HULLMINALPHAHPPERCENT.ToString() + "} ";
			str += "{HPBARLINESCALE : " + _HPBARLINESCALE.ToString() + "} ";
			// Color entries use Unity's RGBA text here too, so this output cannot be fed back
			// through the constructor.
			str += "{HPBARLINECOLOR : " + _HPBARLINECOLOR.ToString() + "} ";
			str += "{HPBARLINECOLORINCOMBAT : " + _HPBARLINECOLORINCOMBAT.ToString() + "} ";
			str += "{HPBARFILLCOLOR : " + _HPBARFILLCOLOR.ToString() + "} ";
			str += "{HPBARALPHA : " + _HPBARALPHA.ToString() + "} ";
			str += "{SHIELDGAGEFILLCOLOR : " + _SHIELDGAGEFILLCOLOR.ToString() + "} ";
			str += "{ENERGYGAGEFILLCOLOR : " + _ENERGYGAGEFILLCOLOR.ToString() + "} ";
			str += "{DAMAGENUMBERSHOWDURATION : " + _DAMAGENUMBERSHOWDURATION.ToString() + "} ";
			str += "{NORMALHITDAMAGENUMBERCOLOR : " + _NORMALHITDAMAGENUMBERCOLOR.ToString() + "} ";
			str += "{SHIELDHITDAMAGENUMBERCOLOR : " + _SHIELDHITDAMAGENUMBERCOLOR.ToString() + "} ";
			str += "{SKILLLINK : " + _SKILLLINK.ToString() + "} ";
			str += "{NORMALATTACKLINK : " + _NORMALATTACKLINK.ToString() + "} ";
			str += "{LASERATTACKLINK : " + _LASERATTACKLINK.ToString() + "} ";
			str += "{LAUNCHERATTACKLINK : " + _LAUNCHERATTACKLINK.ToString() + "} ";
			str += "{PROXIMITYATTACKLINK : " + _PROXIMITYATTACKLINK.ToString() + "} ";
			str += "{FIGHTERCONTROLLINK : " + _FIGHTERCONTROLLINK.ToString() + "} ";
			str += "{REPAIRLINK : " + _REPAIRLINK.ToString() + "} ";
			// This entry also ends with a space, so any string this method returns ends with a
			// trailing space.
			str += "{PREFABPATH : " + _PREFABPATH.ToString() + "} ";
			return str;
		}
	}
}
