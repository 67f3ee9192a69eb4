using System;
using System.Text;

// dotnet run --project host [-- SceneName]: commands from standard input, one a line (see HostSession).
Console.OutputEncoding = Encoding.UTF8;
var session = new HostSession(args.Length > 0 ? args[0] : "StartScene");
Console.Write(session.Screen());
string line;
while (!UnityEngine.Application.QuitRequested && (line = Console.ReadLine()) != null)
{
    if (line.Trim().Length == 0)
        continue;
    Console.WriteLine("> " + line);
    Console.Write(session.Execute(line));
}
