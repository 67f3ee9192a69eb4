using System;
using System.Collections.Generic;

namespace SaveData
{
    /// <summary>
    /// 他校の選手データ
    /// </summary>
    public static class PlayerManager
    {
        public static void SwapOtherSchoolPlayers(List<School> schools, object option, bool flag)
        {
            throw new NotImplementedException("issue #4");
        }
    }
}
