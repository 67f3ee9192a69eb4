using System;
using System.Collections.Generic;

/// <summary>
/// 学校データの読み込み
/// </summary>
public class SchoolDao
{
    public School LoadSchool(int id)
    {
        throw new NotImplementedException("issue #4");
    }

    public List<School> LoadSchools(int stateId)
    {
        throw new NotImplementedException("issue #4");
    }
}
