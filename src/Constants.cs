/*
 * Shared tuning values: speeds, sizes, z offsets and the two mode ids ACCMode and SongMode;
 * RankMessage is the only mutable member.
 */
using UnityEngine;

public class Constants : MonoBehaviour {

	public const int GroundCount = 40;
	public const float ChickStartZ = 30f;
	
	public const int ACCMode = 0;
	public const int SongMode = 1;
	
	public const float DesingObjectZ = 34.1f;
	
	public const float AttackSpeed = 0.2f;
	public const float ChickSpeed = 12f;
	public const float ChickSize = 2f;
	
	/// <summary>
	/// CharacterManger uses this as the normal penguin and camera speed, in units per second.
	/// </summary>
	public const float PenguinSpeed = 3f;
    
    public const string AdRow = "adrow";

    public const bool isDebug = false;
	
	public const float ModeValue = 2.8f;
	
	public static string RankMessage;
}
