/*
 * On start, builds a text such as 5/12 from the enabled count over the property count of star_1 to
 * star_3 across the current group's levels, and stores it in LevelMenu.completed_text.
 */
using UnityEngine;
using MadLevelManager;

public class CurrentCompleted : MonoBehaviour {

	void Start () {
		int count = new MadLevelQuery().ForGroup(MadLevel.currentGroupName)
                .OfLevelType(MadLevel.Type.Level).SelectProperty("star_1", "star_2", "star_3")
                .CountProperties();
		int k = new MadLevelQuery().ForGroup(MadLevel.currentGroupName)
                .OfLevelType(MadLevel.Type.Level).SelectProperty("star_1", "star_2", "star_3")
                .CountEnabled();
		LevelMenu.completed_text = k+"/"+count;
	}
}
