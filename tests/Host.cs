using System;
using System.IO;
using UnityEngine;

// The scripts keep static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts in a device build with an empty data folder of its own.
public abstract class Host
{
    protected Host()
    {
        Application.isEditor = false;
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
    }

    // What the scripts and the bridge print while the action runs.
    protected static string Capture(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }
}
