using System.Collections.Generic;

namespace GameLogicNew.RoleLogicNew
{
    /// <summary>
    /// The heroes, as ints from 1 to 8 in the order the code counts them, with their names (the
    /// names the Cloth table writes in RoleTypeName).
    /// </summary>
    public class HeroType
    {
        public const int BHSon = 1;
        public const int BHFather = 2;
        public const int BHMother = 3;
        public const int Sugar = 4;
        public const int XiaoMing = 5;
        public const int MeiXian = 6;
        public const int IronFaceMan = 7;
        public const int Panada = 8;

        private static readonly Dictionary<int, string> nameMap = new Dictionary<int, string>()
        {
            { BHSon, "BHSon" },
            { BHFather, "BHFather" },
            { BHMother, "BHMother" },
            { Sugar, "Sugar" },
            { XiaoMing, "XiaoMing" },
            { MeiXian, "MeiXian" },
            { IronFaceMan, "IronFaceMan" },
            { Panada, "Panada" },
        };

        /// <summary>
        /// The hero's name, or null for a number that is no hero.
        /// </summary>
        public static string GetNameByType(int _type)
        {
            string _name;
            return nameMap.TryGetValue(_type, out _name) ? _name : null;
        }

        /// <summary>
        /// The hero's number, or -1 for a name that is no hero.
        /// </summary>
        public static int GetTypeByName(string _name)
        {
            foreach (KeyValuePair<int, string> _pair in nameMap)
            {
                if (_pair.Value == _name)
                    return _pair.Key;
            }
            return -1;
        }
    }
}
