/*
 * Lazily created singleton that holds the selected role index and parallel per-role tables:
 * animated prefab paths, static prefab paths, model offsets, UI offsets and icon sprite names. The
 * Create methods load a prefab with Resources.Load, instantiate it and return it inactive, so the
 * caller positions and activates it. While RechargeInstanse.IsShowSameRole is true, paths, model
 * offset and icon all use entry 0. GetRoleActionOffsetOnUI still uses roleIndex.
 */
using UnityEngine;

public class RoleManager
{
		private static RoleManager mInstance = null;
	
		public static RoleManager Instance {
				get {
						if (mInstance == null) {
								mInstance = new RoleManager ();
						}
						return mInstance;
				}
		}

		/// <summary>
		/// Not range-checked. It indexes five-entry arrays, so a value outside 0 to 4 makes the
		/// array lookups throw IndexOutOfRangeException.
		/// </summary>
		private int roleIndex = 0;

		public int RoleIndex {
				get {
						return roleIndex;
				}
				set {
						roleIndex = value;
				}
		}

		/// <summary>
		/// Every table in this class shares one order, so entry n of each belongs to the same role.
		/// </summary>
		private readonly string[] rolePaths = {
				"Animal_PlayScene/Animal_Animation/xin_juese1/daiji/qiqiObject",
				"Animal_PlayScene/Animal_Animation/xn_juese4/daiji/ChuYinObject",
				"Animal_PlayScene/Animal_Animation/xin_juese2/daiji/dabaiObject",
				"Animal_PlayScene/Animal_Animation/xn_juese5/daiji/lufeiObject",
				"Animal_PlayScene/Animal_Animation/xn_juese3/daiji/gangtiexiaObject"	
		};
		
		/// <summary>
		/// Public and writable, so other code can change these offsets at runtime.
		/// </summary>
		public Vector3[] roleOffsets = {
				new Vector3 (0, 0), //qiqi
				new Vector3 (0, 0), //ChuYin
				new Vector3 (0, 0), //DaBai
				new Vector3 (0.116f, -0.472f), //LuFei
				new Vector3 (-0.259f, 0.545f) //钢铁侠
		};
		
		private readonly string[] staticRolePaths = {
				"Animal_PlayScene/Animal_Animation/xin_juese1/daiji/qiqijingzhi",
				"Animal_PlayScene/Animal_Animation/xn_juese4/daiji/chuyinjingzhi",
				"Animal_PlayScene/Animal_Animation/xin_juese2/daiji/dabaijingzhi",
				"Animal_PlayScene/Animal_Animation/xn_juese5/daiji/lufeijingzhi",
				"Animal_PlayScene/Animal_Animation/xn_juese3/daiji/gangtiexiajingzhi"
		};
		
		public readonly Vector3[] roleActionOffsetOnUI = {
				new Vector3 (-0, 0), //qiqi
				new Vector3 (-0, 0), //chuyin
				new Vector3 (-0, 0), //dabai
				new Vector3 (19f, -71f), //lufei
				new Vector3 (-53, 69) //gangtiexia
		};

		private string GetRolePath (int index)
		{
				if(RechargeInstanse.IsShowSameRole){
						return rolePaths[0];
				}
				return rolePaths [index];
		}

		public Vector3 GetRoleOffset ()
		{
				if(RechargeInstanse.IsShowSameRole){
						return roleOffsets [0];
				}
				return roleOffsets [roleIndex];
		}

		private string GetStaticRolePath (int index)
		{
				if(RechargeInstanse.IsShowSameRole){
						return staticRolePaths[0];
				}
				return staticRolePaths [index];
		}

		public GameObject CreateCorrectRole ()
		{
				string rolepath = GetRolePath (roleIndex);
				// Resources.Load returns null when no prefab exists at the path, and Instantiate
				// then throws.
				GameObject rolesrc = Resources.Load (rolepath) as GameObject;
				GameObject gotRole = GameObject.Instantiate (rolesrc) as GameObject;
				// Returned inactive so that nothing shows before the caller has placed it.
				gotRole.SetActive (false);
				return gotRole;
		}
		
		public Vector3 GetRoleActionOffsetOnUI ()
		{
				// With IsShowSameRole on and roleIndex 3, this returns (19, -71) even though the
				// model comes from entry 0.
				return roleActionOffsetOnUI [roleIndex];
		}

		public GameObject CreateCorrectStaticRole ()
		{  		
				string rolepath = GetStaticRolePath (roleIndex);
				GameObject rolesrc = Resources.Load (rolepath) as GameObject;
				GameObject gotRole = GameObject.Instantiate (rolesrc) as GameObject;
				gotRole.SetActive (false);
				return gotRole;
		}

		public string GetCorrectCatIcon ()
		{
				if(RechargeInstanse.IsShowSameRole){
						return "daditu_touxiang";
				}
				string catIcon = "daditu_touxiang";
				// Any index other than 0 to 3, including negative values, falls through to the
				// last icon.
				if (roleIndex == 0) {
						catIcon = "daditu_touxiang";
				} else if (roleIndex == 1) {
						catIcon = "touxiang_chuyin";
				} else if (roleIndex == 2) {
						catIcon = "touxiang_dabai";		
				} else if (roleIndex == 3) {
						catIcon = "touxiang_lufei";
				} else {
						catIcon = "touxiang_gangtiexia";
				}
				return catIcon;
		}
}
