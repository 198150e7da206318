namespace TimeManagerEngine
{
    /// <summary>
    /// Смещение типа фермы от ObjectType.Obj_Farm_Corn
    /// </summary>
    public enum FarmType
    {
        Corn
    }
}
