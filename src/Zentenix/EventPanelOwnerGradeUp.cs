/*
 * Shows an owner grade-up dialog with before and after grade widgets. Action adds an
 * OwnerGradeManager to each widget object, resets both to grade 0, level 0, and then applies the
 * first four values of a List<int> as before grade, before level, after grade and after level.
 */
namespace Zentenix
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	/// <summary>
	/// NGUI / オーナーグレードアップダイアログ.
	/// </summary>
	public class EventPanelOwnerGradeUp : EventPanel
	{
		public GameObject BeforeGradeObject;
		public GameObject AfterGradeObject;

		/// <summary>
		/// Start this instance.
		/// </summary>
		private void Start()
		{
		}

		/// <summary>
		/// Update this instance.
		/// </summary>
		private void Update()
		{
		}

		/// <summary>
		/// アクションを設定します
		/// </summary>
		/// <param name="obj">data</param>
		public override void Action(object obj)
		{
			base.Action(obj);

			// OwnerGradeの初期化
			OwnerGradeManager beforeGradeManager = BeforeGradeObject.AddComponent<OwnerGradeManager>();
			beforeGradeManager.InitializeObject(false);
			// Resetting first means a missing or short parameter list leaves both widgets showing
			// 0, 0.
			beforeGradeManager.SetOwnerGrade(0, 0);

			OwnerGradeManager afterGradeManager = AfterGradeObject.AddComponent<OwnerGradeManager>();
			afterGradeManager.InitializeObject(false);
			afterGradeManager.SetOwnerGrade(0, 0);

			// Any obj that is not a List<int> becomes null here and takes the early return below.
			List<int> param = obj as List<int>;

			// At least four values are needed: [0] and [1] for the before grade and level, [2] and
			// [3] for the after grade and level. Extra values are ignored.
			if (param.IsNullOrEmpty() || param.Count < 4)
			{
				return;
			}

			beforeGradeManager.SetOwnerGrade(param[0], param[1]);
			afterGradeManager.SetOwnerGrade(param[2], param[3]);
		}
	}
}
