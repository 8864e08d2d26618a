using System;
using TorvoLin;

// Logs and saves to Debu.txt in the current folder; the stand-in prints each line as it is logged.
Debu.EnableLog();
Debu.Log("Player", 1, "joined");
Debu.LogWarning("Health low:", 12);
Debu.LogError("Save failed:", "disk full");
Debu.Show();
Console.WriteLine("GetLogger():");
foreach (string line in Debu.GetLogger())
{
    Console.WriteLine(line);
}
Console.WriteLine(Debu.get_uft8("数据已经存在"));
