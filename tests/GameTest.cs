/*
 * Base for the scene tests. Start sets the LANG variable that Application.systemLanguage reads,
 * sends every printed line into lines, seeds Random with 7 so random picks repeat from run to run,
 * then starts the scene. Do then passes text commands to Host in the order given.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a scene as the start does and plays it with the start's commands.</summary>
public abstract class GameTest
{
    protected readonly List<string> lines = new List<string>();
    protected DataManager data { get { return DataManager.Instance; } }

    protected void Start(string scene, string language = "en_US.UTF-8")
    {
        Environment.SetEnvironmentVariable("LANG", language);
        EngineLoop.Output = lines.Add;
        UnityEngine.Random.InitState(7);
        Scenes.Start(scene);
    }

    protected void Do(params string[] commands)
    {
        foreach (string command in commands) Host.Command(command);
    }

    protected GameObject Find(string name) { return EngineLoop.Find(name); }
}
