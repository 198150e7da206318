// Пример: запуск. Уровень загружается, и каждая работа объектов карты проходит один раз через кадры и клики EngineHost.
using System;
using System.Linq;
using TimeManagerEngine;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Built when Program's static fields are initialized, before Main runs, so the whole scene
    /// already exists but is inactive.
    /// </summary>
    private static Level level = new Level();

    public static void Main()
    {
        // Workers are made before Load because Worker uses Root; a worker made afterwards would
        // stay inactive.
        Unit first = level.Worker("Worker_1", -400f, -100f), second = level.Worker("Worker_2", 0f, -100f), rider = level.Worker("Rider", 400f, 100f);
        level.Load();

        Console.WriteLine("1. Init");
        foreach (BaseMapObject obj in level.objects)
            Print("{0}: sprite {1}, collider {2}", obj.gameObject.name, obj.spriteObject.SpriteName, obj.GetComponent<MeshCollider>() != null);
        Print("BuildingArea builds {0}, icon {1}, place shown {2}, sprite shown {3}", level.area.objToBuild, level.area.icon.SpriteName,
            level.area.transform.Find("place").gameObject.activeSelf, level.area.GetComponent<Renderer>().enabled);
        Print("cabins: left {0}, right {1}; DeadTree flowers shown {2}; halls {3}", level.leftStation.Cabin != null, level.rightStation.Cabin != null,
            level.deadTree.sprite_flowers.GetComponent<Renderer>().enabled, wqLocalSingletonBehaviour<ObjectsManager>.I.hallsList.Count);

        BaseBuilding house = level.house;
        Console.WriteLine("2. Work on House");
        house.currentAction_passive = ActionType.Act_Obj_Build;
        // Both fields are set before the first worker arrives.
        house.neededWorkers = 2;
        house.workFinished_event += () => Print("workFinished_event");
        foreach (Unit worker in new Unit[] { first, second })
        {
            worker.currentAction = ActionType.Act_Obj_Work;
            Level.Arrive(house, worker);
            Print("{0} arrived at {1}: {2}", worker.gameObject.name, worker.workPoint.visualPoint.gameObject.name, WorkState());
        }
        // Advances 0.02 s frames until the first worker's needToStopWork is set; seconds is the
        // game time that took.
        float seconds = RunUntil(() => first.needToStopWork);
        Print("after {0:F1} s the workers are told to stop: {1}, {2}", seconds, first.needToStopWork, second.needToStopWork);
        foreach (Unit worker in new Unit[] { first, second })
        {
            // Once both workers have been told to stop, each one is finished by hand with its own
            // currentAction.
            house.WorkFinished(worker, worker.currentAction);
            Print("{0} finished: {1}", worker.gameObject.name, WorkState());
        }

        Console.WriteLine("3. Clicks");
        EngineHost.Click(house.gameObject);
        // Reads GameLogicManager's selection after the click, which throws if nothing was
        // selected.
        Print("House clicked: selected {0}", wqLocalSingletonBehaviour<GameLogicManager>.I.selectedObject.gameObject.name);
        EngineHost.Click(level.hall.gameObject);
        // Two Run(0.3f) calls give 15 frames each, so the tower is checked 0.3 s and 0.6 s after
        // the click; the second click is followed by a single 0.02 s frame.
        Level.Run(0.3f);
        Print("Hall clicked: tower after 0.3 s {0}", level.hall.replaceTower.activeSelf);
        Level.Run(0.3f);
        Print("tower after 0.6 s {0}", level.hall.replaceTower.activeSelf);
        EngineHost.Click(level.hall.gameObject);
        Level.Run(0.02f);
        Print("Hall clicked again: tower {0}", level.hall.replaceTower.activeSelf);

        Console.WriteLine("4. SmoothHighlight");
        house.SmoothHighlight();
        Level.Run(0.2f);
        Print("House scale after 0.2 s {0}", house.transform.localScale);
        Level.Run(0.8f);
        Print("House scale after 1 s {0}", house.transform.localScale);

        Farm farm = level.farm;
        Console.WriteLine("5. Farm production");
        // Runs 50 frames before Restore, so the first print shows the farm as it is before
        // restoring.
        Level.Run(1f);
        Print("destroyed farm after 1 s: grown {0:F1} s, sprite {1}", farm.timeSinceLastProduct, farm.spriteObject.SpriteName);
        farm.Restore();
        seconds = RunUntil(() => Effects().Contains("FarmGrow"));
        Print("restored: sprite {0}, grow effect after {1:F1} s of {2} s: {3}", farm.spriteObject.SpriteName, seconds, farm.timeBetweenProduct, Effects());
        // seconds adds the second wait to the first, so this print gives the total time since
        // Restore.
        seconds += RunUntil(() => farm.productionCompleted);
        Print("after {0:F1} s production completed, sprite {1}", seconds, farm.spriteObject.SpriteName);

        Console.WriteLine("6. Restore");
        level.beehives.Restore();
        level.castle.Restore();
        level.fishNet.Restore();
        level.deadTree.Restore();
        Print("Beehives {0}; FishNet {1}; Castle sprite shown {2}, tower shown {3}", level.beehives.spriteObject.SpriteName, level.fishNet.spriteObject.SpriteName,
            level.castle.spriteObject.GetComponent<Renderer>().enabled, level.castle.RestoreTower.GetComponent<Renderer>().enabled);
        Print("DeadTree at once: leaves {0}, sprite {1}", level.deadTree.leafParticles.isPlaying, level.deadTree.spriteObject.SpriteName);
        Level.Run(0.6f);
        Print("DeadTree after 0.6 s: sprite {0}, flowers shown {1}", level.deadTree.spriteObject.SpriteName, level.deadTree.sprite_flowers.GetComponent<Renderer>().enabled);

        Cableway left = level.leftStation, right = level.rightStation;
        Console.WriteLine("7. Cableway");
        // This first entry happens before Restore; the print records whether the model was hidden
        // anyway.
        left.HandleMoveableObjectEnteredOtherPortal(rider);
        Print("Rider enters before the restore: model shown {0}", rider.characterModel.activeSelf);
        left.Restore();
        Print("restored: sprites {0}, {1}; rope {2} {3} - {4}; cabin {5}", left.spriteObject.SpriteName, right.spriteObject.SpriteName,
            left.Rope.enabled, left.Rope.GetPosition(0), left.Rope.GetPosition(1), left.Cabin.transform.position);
        left.HandleMoveableObjectEnteredOtherPortal(rider);
        Print("Rider enters the right station: model shown {0}", rider.characterModel.activeSelf);
        Level.Run(0.4f);
        Print("after 0.4 s: cabin {0}", left.Cabin.transform.position);
        // Waits until the model is active again; RunUntil has no limit, so this loops forever if
        // the model never reappears.
        seconds = RunUntil(() => rider.characterModel.activeSelf);
        Print("after {0:F1} s more: Rider at {1}, clip {2}, cabin {3}", seconds, rider.transform.position,
            rider.characterModel.GetComponent<tk2dSpriteAnimator>().CurrentClipName, left.Cabin.transform.position);
        right.HandleMoveableObjectEnteredOtherPortal(rider);
        seconds = RunUntil(() => rider.characterModel.activeSelf);
        Print("Rider enters the left station, after {0:F1} s: Rider at {1}", seconds, rider.transform.position);

        Console.WriteLine("8. GardenTree");
        foreach (GardenTree.State state in new GardenTree.State[] { GardenTree.State.sprout, GardenTree.State.tree })
        {
            level.gardenTree.SetState(state);
            Print("{0}: sprite {1}, bed shown {2}", state, level.gardenTree.spriteObject.SpriteName, level.gardenTree.bed.activeSelf);
        }

        Console.WriteLine("9. Bees");
        level.bees.HideBees();
        Print("HideBees: effects {0}", Effects());
    }

    /// <summary>
    /// The three-space indent is prepended to the format, so braces in messages must be
    /// composite-format placeholders.
    /// </summary>
    private static void Print(string format, params object[] args)
    {
        Console.WriteLine("   " + format, args);
    }

    private static string WorkState()
    {
        // Reads the house's animation and UIItem no matter which object is being worked on; the
        // effect names come from Effects.
        return string.Format("effects [{0}], work panels {1}, animation playing {2}, clickable {3}", Effects(),
            UnityEngine.Object.FindObjectsOfType<WorkPanel>().Length, level.house.workAnim.isPlaying, level.house.uiItem.enabled);
    }

    private static string Effects()
    {
        // In Unity, FindObjectsOfType skips inactive objects, so the inactive prefabs from
        // Level.Effect are not listed, only active effect instances.
        return string.Join(", ", UnityEngine.Object.FindObjectsOfType<EffectBase>().Select(a => a.gameObject.name));
    }

    private static float RunUntil(Func<bool> done)
    {
        float t = 0f;
        // The condition is checked before each frame: if it is already true the result is 0, and
        // each frame run adds 0.02 s; there is no upper bound.
        for (; !done(); t += 0.02f)
            EngineHost.Frame(0.02f);
        return t;
    }
}
