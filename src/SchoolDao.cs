/*
 * Reads every school from a CSV file next to the assembly. It rereads and reparses the whole file
 * on each call, with no caching. LoadSchool and LoadSchools filter that full list by id or by
 * state.
 */
using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// 学校データの読み込み（Data/schools.csv：Id,StateId,Name,Type,Popular,Money,Cooporate,Items）
/// </summary>
public class SchoolDao
{
    /// <summary>
    /// The path is Data/schools.csv under the folder that holds the assembly, resolved once when
    /// the class is first used.
    /// </summary>
    static readonly string DataPath = Path.Combine(Path.GetDirectoryName(typeof(SchoolDao).Assembly.Location), "Data", "schools.csv");

    public School LoadSchool(int id)
    {
        // Returns null when no row has this id.
        return LoadAll().Find(s => s.Id == id);
    }

    public List<School> LoadSchools(int stateId)
    {
        return LoadAll().FindAll(s => s.StateId == stateId);
    }

    private List<School> LoadAll()
    {
        List<School> schools = new List<School>();
        string[] lines = File.ReadAllLines(DataPath);
        // 1行目は見出し
        for (int i = 1; i < lines.Length; i++)
        {
            string[] cols = lines[i].Split(',');
            // Columns are split on plain commas, so a name cannot contain a comma. Rows with fewer
            // than eight columns are skipped.
            if (cols.Length < 8)
            {
                continue;
            }
            School school = new School();
            school.Id = int.Parse(cols[0]);
            school.StateId = int.Parse(cols[1]);
            school.Name = cols[2];
            // The number is cast straight to the enum: 0 is PUBLIC and 1 is PRIVATE.
            school.SchoolTypeEnum = (School.SchoolType)int.Parse(cols[3]);
            school.Popular = int.Parse(cols[4]);
            // The pre-game and summer popularity values start out equal to the base value read
            // from the file.
            school.PopularPreGame = school.Popular;
            school.PopularSummer = school.Popular;
            school.PopularEventText = "";
            school.Money = int.Parse(cols[5]);
            school.Cooporate = int.Parse(cols[6]);
            school.CooporatePreGame = school.Cooporate;
            // Item ids are separated by semicolons; for example, "1;8" adds items 1 and 8. An
            // empty column adds no items.
            foreach (string item in cols[7].Split(';', StringSplitOptions.RemoveEmptyEntries))
            {
                school.ItemList.Add(Item.CreateItem(int.Parse(item)));
            }
            schools.Add(school);
        }
        return schools;
    }
}
