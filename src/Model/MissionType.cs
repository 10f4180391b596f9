/*
 * Kinds of mission goal: clearing a chapter, getting all stars, or reaching a score.
 */
namespace Model
{
	public enum MissionType
	{
		ChapterClear = 0,
		AllStar = 1,
		Score = 2,
	}
}
