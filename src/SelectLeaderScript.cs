using System;
using UnityEngine;

/// <summary>
/// 練習リーダーの選択
/// </summary>
public class SelectLeaderScript : MonoBehaviour
{
    public void AddLeader(Person leader)
    {
        throw new NotImplementedException("issue #7");
    }

    public void RemoveLeaders()
    {
        throw new NotImplementedException("issue #7");
    }

    public void SetSelectedLeader(Person leader)
    {
        throw new NotImplementedException("issue #7");
    }

    public Person GetSelectedLeader()
    {
        throw new NotImplementedException("issue #7");
    }
}
