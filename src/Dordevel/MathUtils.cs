/*
 * Small static integer and probability helpers built on Unity's Random and System.Math.
 */
using UnityEngine;

namespace Dordevel
{
    public static class MathUtils
    {
        public static bool ProbRandom(float probability)
        {
            return Random.value < probability;
        }
        
        public static int Positive(int x)
        {
            return x >= 0 ? x : 0;
        }

        //For two positive numbers
        public static int RoundUpDiv(int x, int y)
        {
            // Adds one when a remainder exists, so 7/2 gives 3+1=4.
            return x/y + (x%y>0 ? 1 : 0);
        }

        public static int RoundToNum(int x, int num)
        {
            int n = 0;
            // Steps up from zero by num until reaching x, so x=7 with num=3 goes 0,3,6,9 and
            // returns 9.
            while (n < x)
                n += num;
            return n;
        }

        public static int Round(float x)
        {
            return (int) System.Math.Round(x);
        }
    }
}
