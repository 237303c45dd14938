using UnityEngine;
using Xunit;

// The stand-in engine is one world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    /// <summary>
    /// The gameplay scene as the menus leave it for level and crane, with the instruction closed.
    /// </summary>
    public static LevelManager Level(int level, int crane = 1)
    {
        GameManager.Instance.CurrentLevel = level;
        GameManager.Instance.currentCrane = crane;
        Scenes.Load(4);
        LevelManager manager = Scenes.Find<LevelManager>();
        manager.HideInstruction();
        return manager;
    }

    /// <summary>
    /// Counts objectives as the level's triggers do, then waits for the result dialog.
    /// </summary>
    public static void Count(LevelManager manager, int objectives)
    {
        for (int i = 0; i < objectives; i++)
        {
            GameManager.Instance.Objectives--;
            GameManager.Instance.LevelCheck();
        }
        Engine.StepUntil(() => Time.timeScale == 0f);
    }

    public static Collider Collider(string name)
    {
        return GameObject.Find(name).GetComponent<Collider>();
    }
}
