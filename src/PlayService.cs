/*
 * Values of the current play session; state, coin, bonusCoin and star are settable, and the rest
 * are read-only.
 */
using UnityEngine;

public interface PlayService
{
	PlayState state { get; set; }
	float speed { get; }
	float currentRun { get; }
	float totalRun { get; }
	int score { get; }
	int coin { get; set; }
	int bonusCoin { get; set; }
	int star { get; set; }
	bool isNewRecordGame { get; }
	Bird bird { get; }
	bool isPaused { get; }
	Texture2D picture { get; }
}
