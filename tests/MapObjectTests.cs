using System.Linq;
using TimeManagerEngine;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MapObjectTests
{
    private Level level;
    private Unit first, second;

    public MapObjectTests()
    {
        EngineHost.Clear();
        level = new Level();
        first = level.Worker("Worker_1", -400f, -100f);
        second = level.Worker("Worker_2", -400f, -100f);
    }

    [Fact]
    public void InitTakesTheFirstLookFromTypeAndInfos()
    {
        level.Load();
        Assert.Equal("beehive_1_destroy", level.beehives.spriteObject.SpriteName);
        Assert.Equal("bees_2", level.bees.spriteObject.SpriteName);
        Assert.Equal("station_destroy_2", level.rightStation.spriteObject.SpriteName);
        Assert.True(level.rightStation.Cabin == null && level.rightStation.GetComponent<MeshCollider>() == null);
        Assert.True(level.leftStation.Cabin != null && level.leftStation.GetComponent<MeshCollider>() != null);
        Assert.False(level.deadTree.sprite_flowers.GetComponent<Renderer>().enabled);
        Assert.Equal("farm_destroyed", level.farm.spriteObject.SpriteName);
        Assert.Equal("fish_net_broken", level.fishNet.spriteObject.SpriteName);
        Assert.Equal("garden_bed_1", level.gardenTree.spriteObject.SpriteName);
        Assert.Contains(level.hall, wqLocalSingletonBehaviour<ObjectsManager>.I.hallsList);
    }

    [Theory]
    [InlineData(0, ObjectType.Obj_Quarry01, "symbol_stone_1", true)]
    [InlineData(1, ObjectType.Obj_Mill01, "symbol_eat_1", true)]
    [InlineData(2, ObjectType.Obj_House01, "symbol_builder_1", true)]
    [InlineData(3, ObjectType.Obj_Mine01, "symbol_cristall_1", true)]
    [InlineData(4, ObjectType.Obj_WizardHouse01, "symbol_mage_1", true)]
    [InlineData(5, ObjectType.Obj_FiremanHouse01, "symbol_firefighter_1", true)]
    [InlineData(6, ObjectType.Obj_Sawmill01, "symbol_wood_1", true)]
    [InlineData(7, ObjectType.Obj_HumoristHouse01, "symbol_humorist_1", false)]
    public void BuildingAreaBuildsWhatAdditionalInfoSays(int info1, ObjectType build, string icon, bool placeShown)
    {
        level.area.additionalInfo_1 = info1;
        level.Load();
        Assert.Equal(build, level.area.objToBuild);
        Assert.Equal(icon, level.area.icon.SpriteName);
        Assert.Equal(placeShown, level.area.transform.Find("place").gameObject.activeSelf);
    }

    [Fact]
    public void WorkRunsFromTheLastArrivalToTheLastWorkFinished()
    {
        level.Load();
        BaseBuilding house = level.house;
        house.currentAction_passive = ActionType.Act_Obj_Build;
        house.neededWorkers = 2;
        int finished = 0;
        house.workFinished_event += () => finished++;
        Level.Arrive(house, first);
        Assert.Equal("", Effects());
        Level.Arrive(house, second);
        Assert.Equal("work_point_1", second.workPoint.visualPoint.gameObject.name);
        Assert.Equal("kEffect_BuildingLoop", Effects());
        Assert.True(house.workAnim.isPlaying && first.currWorkPanel == null && second.currWorkPanel != null);
        Assert.False(house.uiItem.enabled);
        // The stop flag first appears between 1.9 and 2.1 seconds of run time.
        Level.Run(1.9f);
        Assert.False(first.needToStopWork);
        Level.Run(0.2f);
        Assert.True(first.needToStopWork && second.needToStopWork);
        // The uiItem stays disabled until the last worker finishes. Then the end effect plays,
        // panels are removed, the uiItem is re-enabled, and the event has fired once per worker,
        // hence 2.
        house.WorkFinished(first, first.currentAction);
        Assert.False(house.uiItem.enabled);
        house.WorkFinished(second, second.currentAction);
        Assert.Equal("kEffect_BuildingEnd", Effects());
        Assert.Empty(Object.FindObjectsOfType<WorkPanel>());
        Assert.True(house.uiItem.enabled);
        Assert.Equal(2, finished);
    }

    [Fact]
    public void WorkPanelsSkipTrollsAndKeepApart()
    {
        Troll troll = level.Add<Troll>("Troll", ObjectType.Obj_Troll, 0, 0, 0f, 0f);
        BaseBuilding shed = level.Add<BaseBuilding>("Shed", ObjectType.Obj_House01, 0, 0, -300f, 20f);
        Unit third = level.Worker("Worker_3", 0f, 0f);
        level.AddWorkPoint(troll, 0f);
        level.AddWorkPoint(shed, -40f);
        level.Load();
        foreach (BaseMapObject obj in new BaseMapObject[] { level.house, shed, troll })
            obj.neededWorkers = 1;
        Level.Arrive(level.house, first);
        Level.Arrive(shed, second);
        Level.Arrive(troll, third);
        Assert.Equal(40f, first.currWorkPanel.transform.position.y);
        Assert.Equal(90f, second.currWorkPanel.transform.position.y);
        Assert.Null(third.currWorkPanel);
    }

    [Theory]
    [InlineData(ActionType.Act_Obj_Build, ObjectType.Obj_House01, "kEffect_BuildingLoop", "kEffect_BuildingEnd")]
    [InlineData(ActionType.Act_Obj_Upgrade, ObjectType.Obj_House01, "kEffect_BuildingLoop", "kEffect_BuildingLevelUp")]
    [InlineData(ActionType.Act_Obst_Remove, ObjectType.Obj_Rock01, "kEffect_BuildingLoop", "kEffect_BuildingEnd")]
    [InlineData(ActionType.Act_Obst_Remove, ObjectType.Obj_Branch01, "kEffect_BuildingLoop", "kEffect_BuildingEnd")]
    [InlineData(ActionType.Act_Obst_Remove, ObjectType.Obj_Farm_Corn, "", "")]
    [InlineData(ActionType.Act_Obj_Build, ObjectType.Obj_Castle, "", "")]
    public void WorkEffectsFollowTheActionAndType(ActionType action, ObjectType type, string start, string end)
    {
        level.Load();
        level.house.Init(type);
        level.house.currentAction_passive = action;
        level.house.neededWorkers = 1;
        Level.Arrive(level.house, first);
        Assert.Equal(start, Effects());
        level.house.WorkFinished(first, first.currentAction);
        Assert.Equal(end, Effects());
    }

    [Fact]
    public void EndlessWorkAnimationDoesNotStopWorkers()
    {
        level.house.workAnim.repeatCount = -1;
        level.Load();
        level.house.neededWorkers = 1;
        Level.Arrive(level.house, first);
        Level.Run(5f);
        Assert.False(first.objectToWorkHaveAnimation || first.needToStopWork);
    }

    [Fact]
    public void ClickSelectsAndHallOpensAfterTheDelayUntilClickedAgain()
    {
        level.Load();
        GameObject tower = level.hall.replaceTower;
        EngineHost.Click(level.hall.gameObject);
        Level.Run(0.3f);
        Assert.False(tower.activeSelf);
        Level.Run(0.3f);
        Assert.True(tower.activeSelf);
        EngineHost.Click(level.hall.gameObject);
        Level.Run(0.02f);
        Assert.False(tower.activeSelf);
        EngineHost.Click(level.hall.gameObject);
        Level.Run(0.6f);
        EngineHost.Click(level.house.gameObject);
        Assert.False(tower.activeSelf);
        Assert.Same(level.house, wqLocalSingletonBehaviour<GameLogicManager>.I.selectedObject);
    }

    [Fact]
    public void HallPanelNeedsBuildingsToReplaceAndNoQueuedAction()
    {
        level.Load();
        ActionsQueueManager queue = wqLocalSingletonBehaviour<ActionsQueueManager>.I;
        queue.actionsQueue.Add(new ActionsQueueManager.QueuedAction { target = level.hall });
        EngineHost.Click(level.hall.gameObject);
        Level.Run(1f);
        Assert.False(level.hall.replaceTower.activeSelf);
        queue.actionsQueue.Clear();
        level.hall.buildingsToReplace.Clear();
        Level.Run(1f);
        Assert.False(level.hall.replaceTower.activeSelf);
    }

    [Fact]
    public void SmoothHighlightSwellsAndReturns()
    {
        level.Load();
        level.house.SmoothHighlight();
        Level.Run(0.2f);
        Assert.True(level.house.transform.localScale.x > 1.1f);
        Level.Run(1f);
        Assert.Equal(1f, level.house.transform.localScale.x);
    }

    [Fact]
    public void FarmGrowsOnlyOnceRestored()
    {
        level.Load();
        Level.Run(1f);
        Assert.Equal(0f, level.farm.timeSinceLastProduct);
        level.farm.Restore();
        Assert.Equal("farm_norn", level.farm.spriteObject.SpriteName);
        Level.Run(9.4f);
        Assert.Equal("", Effects());
        Level.Run(0.2f);
        Assert.Equal("kEffect_FarmGrow", Effects());
        Level.Run(0.5f);
        Assert.Equal("farm_corn", level.farm.spriteObject.SpriteName);
    }

    [Fact]
    public void BoostedFarmFinishesInHalfTheTime()
    {
        level.Load();
        level.farm.Restore();
        wqLocalSingletonBehaviour<BoostsManager>.I.WorkSpeedCoeff = 2f;
        Level.Run(4.9f);
        Assert.False(level.farm.productionCompleted);
        Level.Run(0.2f);
        Assert.True(level.farm.productionCompleted);
    }

    [Fact]
    public void RestoreShowsTheRepairedLook()
    {
        level.Load();
        level.beehives.Restore();
        level.castle.Restore();
        level.fishNet.Restore();
        level.deadTree.Restore();
        Assert.Equal("beehive_1", level.beehives.spriteObject.SpriteName);
        Assert.Equal("fish_net", level.fishNet.spriteObject.SpriteName);
        Assert.False(level.castle.spriteObject.GetComponent<Renderer>().enabled);
        Assert.True(level.castle.RestoreTower.GetComponent<Renderer>().enabled);
        Assert.True(level.deadTree.leafParticles.isPlaying && !level.deadTree.isRestored);
        Level.Run(0.6f);
        Assert.Equal("garden_tress_3", level.deadTree.spriteObject.SpriteName);
        Assert.True(level.deadTree.sprite_flowers.GetComponent<Renderer>().enabled);
    }

    [Fact]
    public void CablewayCarriesUnitsBothWaysOnceRestored()
    {
        Unit rider = level.Worker("Rider", 400f, 100f);
        level.Load();
        level.leftStation.HandleMoveableObjectEnteredOtherPortal(rider);
        level.leftStation.Restore();
        Assert.Equal("station_2", level.rightStation.spriteObject.SpriteName);
        Level.Run(3f);
        Assert.True(rider.characterModel.activeSelf && rider.transform.position.x == 400f);
        level.leftStation.HandleMoveableObjectEnteredOtherPortal(rider);
        Assert.False(rider.characterModel.activeSelf);
        Level.Run(3f);
        Assert.True(rider.characterModel.activeSelf && rider.transform.position.x == 100f);
        level.rightStation.HandleMoveableObjectEnteredOtherPortal(rider);
        Level.Run(3f);
        Assert.Equal(400f, rider.transform.position.x);
        // AudioManager is a global singleton whose Awake marks its object as kept, so it outlives
        // the scene change. The test passes if PlaySound runs without throwing.
        EngineHost.LoadScene();
        wqGlobalSingletonBehaviour<AudioManager>.I.PlaySound(AudioClipId.sound_portal);
    }

    [Fact]
    public void GardenTreeGrowsFromBedToTree()
    {
        level.Load();
        level.gardenTree.SetState(GardenTree.State.sprout);
        Assert.Equal("garden_sprout", level.gardenTree.spriteObject.SpriteName);
        Assert.True(level.gardenTree.bed.activeSelf);
        level.gardenTree.SetState(GardenTree.State.tree);
        Assert.Equal("garden_tress_2", level.gardenTree.spriteObject.SpriteName);
    }

    [Fact]
    public void HideBeesPlaysTheMagicEffect()
    {
        level.Load();
        level.bees.HideBees();
        Assert.Equal("kEffect_CommonMagic", Effects());
    }

    /// <summary>
    /// FindObjectsOfType returns only active objects here, so hidden effects are left out.
    /// "(Clone)" is stripped so that the names match the effect prefabs.
    /// </summary>
    private static string Effects()
    {
        return string.Join(", ", Object.FindObjectsOfType<EffectBase>().Select(a => a.gameObject.name.Replace("(Clone)", "")));
    }
}
