/*
 * Holds static helpers for chance and placement: a repeatable value picked from a fixed pool by
 * combat inputs, a percent step between bounds, random checks and offsets, and a flat box test
 * whose angle overload turns the angle into a direction.
 */
using UnityEngine; namespace Base.Utils { public class MathUtils { private static int[] RAND_POOL = new int[]{ 13, 91, 33, 15, 56, 7, 21, 53, 6, 3, 63, 36, 10, 20, 83, 17, 45, 14, 1, 54, 32, 23, 47, 80, 50, 27, 22, 92, 69, 46, 88, 30, 31, 19, 12, 25, 95, 38, 11, 26, 18, 37, 89, 4, 24, 99, 67, 72, 29, 43, 87, 60, 65, 100, 66, 58, 84, 96, 79, 93, 41, 73, 40, 39, 5, 55, 75, 64, 71, 8, 74, 97, 44, 49, 42, 28, 34, 77, 90, 86, 76, 85, 98, 82, 62, 70, 9, 61, 52, 48, 2, 81, 94, 57, 78, 51, 68, 35, 16, 59, }; // 获取定值随机
        /// <summary>
        /// The inputs are summed, with the ids cut to int, and taken modulo 100. A negative
        /// remainder such as -7 becomes 93, so the index stays in 0..99 and equal inputs always
        /// give the same value.
        /// </summary>
        public static int getFakeRandom(int skillUid, int skillId, int skillLv, int hitCount, ulong attackerUid, ulong targetUid, int uniCount, FAKE_RAND_TYPE randType) { int sum = skillUid + skillId + skillLv + hitCount + (int)attackerUid + (int)targetUid + (int)randType + uniCount; int index = sum % 100; if (index < 0) index += 100; return RAND_POOL[index]; }
        // 定值
        public static int getChanceFix(int percent, int fixMinBound, int fixMaxBound) { return fixMinBound + (int)((fixMaxBound - fixMinBound) * percent / 100f); }
        // 随机
        public static bool getChance(float percent) { return Random.Range(0.0f, 1.0f) <= percent; }
        // 按100比较
        public static bool getChanceInt(int percent) { return Random.Range(0, 100) < percent; }
        // 在区域内随机位置
        public static Vector3 getRandomPos(float amount) { return new Vector3(Random.Range(-amount, amount), 0, Random.Range(-amount, amount)); }
        // 检测一个目标点是否在矩形范围内,y轴忽略
        public static bool isInBoxCheck(Vector3 targetPos, Vector3 center, Vector3 dir, float width, float range, float bodyRange, bool cutBack)
        {
            // Setting y to zero keeps the whole test on the horizontal plane.
            targetPos.y = 0; center.y = 0; dir.y = 0;
            var diff = targetPos - center;
            // The cross product with the unit direction gives the distance from the axis; the dot
            // product on the next line gives the signed distance along it.
            var dis = Vector3.Cross(diff, dir.normalized).magnitude;
            var v = Vector3.Dot(diff, dir.normalized);

            if (dis <= width * 0.5f + bodyRange)
            {
                // With cutBack set, targets more than half of bodyRange behind center are
                // rejected.
                if (cutBack && v <= -bodyRange / 2f)
                    return false;

                // Abs makes the range reach both forward and back.
                return Mathf.Abs(v) < range + bodyRange;
            }
            return false;
        }
        public static bool isInBoxCheck(Vector3 targetPos, Vector3 center, float angle, float width, float range, float bodyRange, bool cutBack)
        {
            // Turns forward about the up axis by angle degrees.
            var rotation = Quaternion.AngleAxis(angle, Vector3.up);
            var dir = rotation * Vector3.forward;
            return isInBoxCheck(targetPos, center, dir, width, range, bodyRange, cutBack);
        }
    }
}
