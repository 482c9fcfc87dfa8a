/*
 * Maps a board of MAX_X by MAX_Y cells to ids 1 to 30, numbered x-major, and lists a cell's
 * orthogonal neighbours; it also holds fixed player placements and offsets.
 */
using UnityEngine;
using System.Collections.Generic;
namespace Zero.Game.Utils
{
public class ZhenlongQijuUtils
{


    public class QijuPos
    {
        public int x;
        public int y;

        public QijuPos(int x1, int y1)
        {
            x = x1;
            y = y1;
        }

        /// <summary>
        /// Reads only the first two elements; a shorter array throws.
        /// </summary>
        public QijuPos(int[] pos)
        {
            x = pos[0];
            y = pos[1];
        }

        public static explicit operator QijuPos(int[] pos)
        {
            return new QijuPos(pos[0], pos[1]);
        }
    }

    public static QijuPos getQijuPos(int id)
    {
        // Inverse of GetIdFromPos: id 7 gives (2, 2), and id 10 gives (2, 5) because a remainder
        // of zero means y equals MAX_Y. Ids outside 1–30 are not checked.
        return new QijuPos((id - 1) / MAX_Y + 1, (id%MAX_Y == 0)? MAX_Y : id%MAX_Y);
    }

    public static int GetIdFromPos(int x, int y)
    {
        return (x- 1)*MAX_Y + y;


    }

    public static void AddNear(ref List<int> posList, int x, int y)
    {
        // Cells outside the board are dropped, which is how edge cells end up with fewer
        // neighbours.
        if (x >= MIN_X && x <= MAX_X && y >= MIN_Y && y <= MAX_Y)
        {
            posList.Add(GetIdFromPos(x, y));
        }
    }

    /// <summary>
    /// Order is y−1, y+1, x+1, x−1; e.g. id 1 at (1, 1) yields [2, 6].
    /// </summary>
    public static List<int> GetNearPosId(int id)
    {
        QijuPos pos = getQijuPos(id);
        int posX = pos.x;
        int posY = pos.y;
        List<int> posList = new List<int>();
        AddNear(ref posList, posX, posY -1);
        AddNear(ref posList, posX, posY +1);
        AddNear(ref posList, posX + 1, posY);
        AddNear(ref posList, posX -1, posY);
        return posList;
    }


    //位置
    
       

    public static Vector3 MyPlayerPosition = new Vector3(-2.66f, 2.3f, -12.93f);
    public static Vector3 OtherPlayerPosition = new Vector3(-21.05f, 2.3f, -13.09f);

    //角度
    public static Vector3 MyPlayerRotation = new Vector3(0, -90, 0);
    public static Vector3 OtherPlayerRotation = new Vector3(0, 90, 0);


    public static Vector3 HeightOffset = new Vector3(0, -0.7f, 0);
    public static Vector3 WeightOffset = new Vector3(0.3f, 0, 0);

    public const int MAX_X = 6;
    public const int MAX_Y = 5;
    public const int MIN_X = 1;
    public const int MIN_Y = 1;
}
}
