/*
 * Converts game values into 2D field coordinates and scores how a manager's Character matches a
 * player's. GetBallLocation and GetPositionLocation both turn an angle and a radius into a point
 * with cosine and sine, GetBaseLocation returns fixed corner points, and GetLeadMatching compares
 * two Character values as if they sat on a ring of four.
 */
using UnityEngine;

public class GameCalculateUtil
{

    public static Vector2 GetBallLocation(int direction, int flyDistance)
    {
        // Directions 0 to 22 span a quarter turn (0 to 90 degrees), and both axes are shifted by
        // 10; e.g. direction 11 and distance 100 give 45 degrees, about (80.7, 80.7).
        return new Vector2((Mathf.Cos(direction / 22.0f * Mathf.PI / 2) * flyDistance) + 10,(Mathf.Sin(direction /22.0f * Mathf.PI /2) * flyDistance) + 10);
    }

    public static Vector2 GetBaseLocation(int baseballBase){
        switch(baseballBase){
            case 1:
                return new Vector2(42.4f,0);
            case 2:
                return new Vector2(42.4f,42.4f);
            case 3:
                return new Vector2(0,42.4f);
            // Bases 1 to 3 are corners of a square with side 42.4, and any other value, including
            // 0, maps to the origin.
            default: 
                return new Vector2(0,0);
        }
    }

    public static Vector2 GetPositionLocation(int position)
    {
        // Each case converts degrees to radians (deg/360*2π) and scales by a radius; e.g. case 1
        // is 45 degrees at radius 30, about (21.2, 21.2).
        switch(position){
            case 1:
                return new Vector2(Mathf.Cos(45.0f /360 * 2 * Mathf.PI) * 30 ,Mathf.Sin(45.0f /360 * 2 * Mathf.PI) * 30 );
            case 2:
                return new Vector2(0,0);
            case 3:
                return new Vector2(Mathf.Cos(2.0f /360 * 2 * Mathf.PI) * 45 ,Mathf.Sin(2.0f /360 * 2 * Mathf.PI) * 45 );
            case 4:
                return new Vector2(Mathf.Cos(28.636364f /360 * 2 * Mathf.PI) * 55 ,Mathf.Sin(28.636364f/360 * 2 * Mathf.PI) * 55 );
            case 5:
                return new Vector2(Mathf.Cos(90.452263f /360 * 2 * Mathf.PI) * 45 ,Mathf.Sin(90.452263f/360 * 2 * Mathf.PI) * 45 );
            case 6:
                return new Vector2(Mathf.Cos(65.454545f /360 * 2 * Mathf.PI) * 55 ,Mathf.Sin(65.454545f/360 * 2 * Mathf.PI) * 55 );
            case 7:
                return new Vector2(Mathf.Cos(77.727273f /360 * 2 * Mathf.PI) * 75 ,Mathf.Sin(77.727273f/360 * 2 * Mathf.PI) * 75 );
            case 8:
                return new Vector2(Mathf.Cos(45.0f /360 * 2 * Mathf.PI) * 80 ,Mathf.Sin(45.0f /360 * 2 * Mathf.PI) * 80 );
            case 9:
                return new Vector2(Mathf.Cos(16.363636f /360 * 2 * Mathf.PI) * 75 ,Mathf.Sin(16.363636f/360 * 2 * Mathf.PI) * 75 );
        }
        // Any position outside 1 to 9 falls back to (50, 50).
        return new Vector2(50f,50f);
    }

    public static int GetLeadMatching(Person manager, Player player){
        // A difference of 1 or -3 scores 2 and -1 or 3 scores -2, so the ends wrap; e.g. manager 1
        // and player 4 give -3, so 2. A difference of ±2 scores -1.
        if (manager.Character == player.Character){
            return 1;
        
        }else if (manager.Character - player.Character == 1 || manager.Character - player.Character == -3){
            return 2;

        }else if (manager.Character - player.Character == -1 || manager.Character - player.Character == 3){
            return -2;

        }else  return -1;
    }
}
