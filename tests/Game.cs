// Test helper: a fresh game in VelnefenTest2 with its own saved settings, driven as a player would.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Host and PlayerPrefs are static and shared by every test, which is why the assembly attribute
/// above turns off parallel runs.
/// </summary>
public abstract class Game : IDisposable
{
    /// <summary>
    /// Each test gets its own settings file, so saved cash and progress never carry over from
    /// another test.
    /// </summary>
    private readonly string prefs = Path.GetTempFileName();

    protected Game()
    {
        PlayerPrefs.path = prefs;
        restart();
    }

    public void Dispose()
    {
        File.Delete(prefs);
        // Any exception a script threw during the test fails it here, even if every assertion
        // passed.
        Assert.Empty(Host.errors);
    }

    // As a new run of the game: empty engine, same saved settings.
    protected void restart()
    {
        Host.reset();
        Scenes.install();
        Host.loadScene("VelnefenTest2");
        // One frame runs every Start, so the menu's controls exist before the first click.
        Host.frame();
    }

    protected static void frames(int count)
    {
        for (int i = 0; i < count; i++)
            Host.frame();
    }

    protected static void click(string text)
    {
        Assert.True(Host.click(text), "no control " + text);
        // The click only takes effect in the next frame; the second frame draws the controls as
        // they are after the change.
        frames(2);
    }

    protected static void type(string text)
    {
        Host.type(text);
        frames(2);
    }

    // A cell of the level grid, numbered from the top left.
    protected static void clickCell(int cell)
    {
        Host.click(Host.controls.FindIndex(c => c.kind == "Cell " + cell));
        frames(2);
    }

    protected static void enter(string obj, string other)
    {
        Assert.True(Host.enter(obj, other));
        frames(1);
    }

    protected static bool shows(string text)
    {
        return Host.controls.Exists(c => c.text == text);
    }

    protected static T menu<T>() where T : Component
    {
        // All menu scripts sit on the one object named "menu".
        return GameObject.Find("menu").GetComponent<T>();
    }

    protected static T field<T>(object owner, string name)
    {
        return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
    }

    protected static GameObject car(string player = "Bob")
    {
        return GameObject.Find("inRaceCar" + player);
    }

    protected static WheelCollider wheel(GameObject car, string name)
    {
        return Array.Find(car.GetComponentsInChildren<WheelCollider>(), w => w.name == name);
    }

    // The icon or text of a level-grid cell.
    protected static string cell(int number)
    {
        return Host.controls.Find(c => c.kind == "Cell " + number).text;
    }

    protected static int cash
    {
        get { return PlayerPrefs.GetInt("PlayerCash"); }
    }

    // Arcade's first run: the name typed, then OK.
    protected static void startArcade(string name = "Bob")
    {
        click("Arcade");
        type(name);
        click("OK");
    }

    // From the level grid: the level's cell, then Race with the first car.
    protected static void race(int cell = 45)
    {
        clickCell(cell);
        click("Race");
    }

    protected static void lap(string player = "Bob")
    {
        // Checkpoints are entered in order 0, 1, 2 before the finish, one frame each.
        for (int i = 0; i < 3; i++)
            enter("Checkpoint" + i, "inRaceCar" + player);
        enter("Finish", "inRaceCar" + player);
    }
}
