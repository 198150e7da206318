// Пример: то, что в Unity делает сцена уровня и загрузчик. Сцена строится неактивной, поля задаются, затем Load её активирует и вызывает Init.
using System;
using System.Collections.Generic;
using System.Linq;
using TimeManagerEngine;
using UnityEngine;

public class Level
{
    public tk2dSpriteCollectionData atlas;
    public BaseBuilding house;
    public Beehives beehives;
    public Bees bees;
    public BuildingArea area;
    public Cableway leftStation, rightStation;
    public Castle castle;
    public DeadTree deadTree;
    public Farm farm;
    public FishNet fishNet;
    public GardenTree gardenTree;
    public Hall hall;
    /// <summary>
    /// Every map object made by Add, in creation order; Program walks this list after Load.
    /// </summary>
    public List<BaseMapObject> objects = new List<BaseMapObject>();

    /// <summary>
    /// Top-level objects from Root, all created inactive; Child objects follow their root's active
    /// state, and the work panel template is not in this list, so Load leaves it inactive.
    /// </summary>
    private List<GameObject> roots = new List<GameObject>();
    /// <summary>
    /// Init calls queued by Add; Load runs them in the order the objects were added.
    /// </summary>
    private List<Action> inits = new List<Action>();

    public Level()
    {
        // Made first because Add copies atlas into each object; anything added earlier would keep
        // a null atlas.
        atlas = Root("objects_atlas").AddComponent<tk2dSpriteCollectionData>();

        ActionPanelsManager panels = Root("ActionPanelsManager").AddComponent<ActionPanelsManager>();
        panels.workPanel = new GameObject("WorkPanel");
        panels.workPanel.SetActive(false);      // префаб
        panels.workPanel.AddComponent<WorkPanel>();
        panels.workPanel.AddComponent<PanelSize>();
        panels.panelsContainer = Root("PanelsContainer");
        panels.PanelOffset = new Vector3(0f, 20f, 0f);

        EffectManager effects = Root("EffectManager").AddComponent<EffectManager>();
        // One inactive prefab per EffectType in enum order, so each index matches the value
        // EffectManager.CreateEffect uses; for example kEffect_FarmGrow, which is 4, lands in
        // effects[4].
        effects.effects = Enum.GetValues(typeof(EffectType)).Cast<EffectType>().Select(a => Effect(a)).ToArray();

        AudioManager audio = Root("AudioManager").AddComponent<AudioManager>();
        audio.audioSource = audio.gameObject.AddComponent<AudioSource>();
        // Index 0 is AudioClipId.sound_portal, the index AudioManager.PlaySound reads.
        audio.clips = new AudioClip[] { new AudioClip { name = "portal" } };

        house = Add<BaseBuilding>("House", ObjectType.Obj_House01, 0, 1, -300f, 0f);
        // The points sit 40 to each side of the house and 30 below it, named work_point_0 and
        // work_point_1.
        AddWorkPoint(house, -40f);
        AddWorkPoint(house, 40f);
        house.workAnim = house.gameObject.AddComponent<BuildingAnimation>();
        // With the default runLength of 1, the animation ends after 2 s of game time.
        house.workAnim.repeatCount = 2;

        beehives = Add<Beehives>("Beehives", ObjectType.Obj_Beehives, 0, 1, -200f, 200f);
        bees = Add<Bees>("Bees", ObjectType.Obj_Bees, 0, 2, -200f, 260f);

        area = Add<BuildingArea>("BuildingArea", ObjectType.Obj_BuildingArea, 7, 0, 0f, -200f);
        area.icon = Child(area, "icon", 0f, 30f).AddComponent<tk2dSprite>();
        Child(area, "place", 0f, 0f).AddComponent<tk2dSprite>();

        leftStation = Station("Cableway_Left", 0, 100f);
        rightStation = Station("Cableway_Right", 1, 400f);

        castle = Add<Castle>("Castle", ObjectType.Obj_Castle, 0, 0, 300f, -200f);
        castle.RestoreTower = Child(castle, "restore_tower", 0f, 80f);
        castle.RestoreTower.AddComponent<tk2dSprite>().GetComponent<Renderer>().enabled = false;

        deadTree = Add<DeadTree>("DeadTree", ObjectType.Obj_DeadTree, 0, 3, -400f, -200f);
        deadTree.sprite_flowers = Child(deadTree, "flowers", 0f, 10f).AddComponent<tk2dSprite>();
        deadTree.leafParticles = Child(deadTree, "leaves", 0f, 40f).AddComponent<ParticleSystem>();

        farm = Add<Farm>("Farm", ObjectType.Obj_Farm_Corn, 1, 0, 200f, 0f);
        fishNet = Add<FishNet>("FishNet", ObjectType.Obj_FishNet, 0, 0, 500f, -300f);

        gardenTree = Add<GardenTree>("GardenTree", ObjectType.Obj_GardenTree, 0, 0, -500f, 300f);
        gardenTree.treeNum = 2;
        gardenTree.bed = Child(gardenTree, "bed", 0f, -10f);
        gardenTree.bed.AddComponent<tk2dSprite>();

        hall = Add<Hall>("Hall", ObjectType.Obj_Hall, 0, 0, 0f, 300f);
        hall.replaceTower = Child(hall, "replace_tower", 0f, 100f);
        // Starts inactive; buildingsToReplace is not empty, so Hall.ShowInfoPanel activates it.
        hall.replaceTower.SetActive(false);
        hall.buildingsToReplace.Add(ObjectType.Obj_House01);
    }

    /// <summary>
    /// Загрузка уровня: активация сцены и Init каждого объекта карты
    /// </summary>
    public void Load()
    {
        roots.ForEach(a => a.SetActive(true));
        inits.ForEach(a => a());
    }

    /// <summary>
    /// Returns the object so callers can add children and set fields before Load runs Init.
    /// </summary>
    public T Add<T>(string name, ObjectType type, int info1, int info2, float x, float y) where T : BaseMapObject
    {
        GameObject go = Root(name);
        go.transform.position = new Vector3(x, y, 0f);
        T obj = go.AddComponent<T>();
        obj.uiItem = go.AddComponent<UIItem>();
        obj.spriteObject = go.AddComponent<tk2dSprite>();
        obj.objectsAtlas = atlas;
        obj.additionalInfo_1 = info1;
        obj.additionalInfo_2 = info2;
        obj.workPoints = new List<WorkPoint>();
        objects.Add(obj);
        inits.Add(() => obj.Init(type));
        return obj;
    }

    /// <summary>
    /// Call only after Add, which creates workPoints; the name uses the current count, so indices
    /// follow the order of calls.
    /// </summary>
    public void AddWorkPoint(BaseMapObject obj, float x)
    {
        obj.workPoints.Add(new WorkPoint { visualPoint = Child(obj, "work_point_" + obj.workPoints.Count, x, -30f).transform });
    }

    /// <summary>
    /// Made through Root, so a unit stays inactive until Load, and one created after Load remains
    /// inactive.
    /// </summary>
    public Unit Worker(string name, float x, float y)
    {
        Unit unit = Root(name).AddComponent<Unit>();
        unit.transform.position = new Vector3(x, y, 0f);
        unit.characterModel = new GameObject("model");
        unit.characterModel.transform.SetParent(unit.transform);
        unit.characterModel.AddComponent<tk2dSpriteAnimator>();
        return unit;
    }

    /// <summary>
    /// Рабочий дошел до ближайшей свободной точки работы объекта
    /// </summary>
    public static void Arrive(BaseMapObject obj, Unit worker)
    {
        // A null result, meaning no free point, throws at the next line; workPoint and
        // CurrentWorker are both set before WorkerArrived runs.
        worker.workPoint = obj.GetClosestFreeWorkPoint(worker.transform.position);
        worker.workPoint.CurrentWorker = worker;
        obj.WorkerArrived(worker);
    }

    /// <summary>
    /// Кадры по 0.02 с на seconds секунд
    /// </summary>
    public static void Run(float seconds)
    {
        // The 0.001 margin absorbs float error in t: Run(0.3f) gives 15 frames even if t lands
        // just under 0.3, Run(0.02f) gives one frame and Run(0f) gives none.
        for (float t = 0f; t < seconds - 0.001f; t += 0.02f)
            EngineHost.Frame(0.02f);
    }

    private Cableway Station(string name, int destroyed, float x)
    {
        Cableway station = Add<Cableway>(name, ObjectType.Obj_Cableway, 2, destroyed, x, 100f);
        station.Cabin = Child(station, "cabin", 0f, 40f);
        station.Cabin.AddComponent<tk2dSprite>();
        station.Rope = Child(station, "rope", 0f, 50f).AddComponent<LineRenderer>();
        station.Rope.enabled = false;
        // All four anchors are the same rope transform, at the station's x and y 150, so they
        // share one position.
        station.LeftStationRopeStart = station.RightStationRopeFinish = station.CabinLeftStation = station.CabinRightStation = station.Rope.transform;
        station.sparkleParticles = Child(station, "sparkles", 0f, 0f).AddComponent<ParticleSystem>();
        return station;
    }

    private EffectBase Effect(EffectType type)
    {
        GameObject prefab = new GameObject(type.ToString());
        prefab.SetActive(false);
        EffectBase effect = prefab.AddComponent<EffectBase>();
        // Only the building loop is looped; other effects end after EffectBase.lifeTime.
        effect.isLooped = type == EffectType.kEffect_BuildingLoop;
        return effect;
    }

    private GameObject Root(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        roots.Add(go);
        return go;
    }

    private GameObject Child(BaseMapObject obj, string name, float x, float y)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(obj.transform);
        // After parenting, the child is placed in world coordinates as an offset from the object;
        // it is not added to roots.
        go.transform.position = obj.transform.position + new Vector3(x, y, 0f);
        return go;
    }
}
