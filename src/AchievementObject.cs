/*
 * Serializable record of one achievement, built from an AchievementType value: the id is the
 * enum's integer, progress starts at zero, and a switch sets the display name, the goal and
 * whether progress counts up step by step.
 */
using System;

[Serializable()]
public class AchievementObject {

	private int id;
	private string name;
	private int goal;
	private int progress;
	private bool incremental;

	public AchievementObject(AchievementType achievementType) {

		this.id = (int)achievementType;
		this.progress = 0;
		this.incremental = false;

		switch (achievementType) {
				case AchievementType.CHICKEN1:
						this.name = "First Chicken";
						this.goal = 1;
						break;
				case AchievementType.PIG1:
						this.name = "First Pig";
						this.goal = 1;
						break;
				case AchievementType.COW1:
						this.name = "First Cow";
						this.goal = 1;
						break;
				case AchievementType.GOLD5000:
						this.name = "5000 GOLD";
						this.goal = 1;
						break;
				case AchievementType.BIRDS10:
						this.name = "10 BIRDS";
						this.goal = 10;
						this.incremental = true;
						break;
				// Enum values not listed keep a null name and a goal of zero.
				default:
						break;
		}
	}
}
