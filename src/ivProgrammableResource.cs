namespace ivF1
{
    /// <summary>
    /// Marks an F1 resource that can be programmed on its own, e.g. from a property grid.
    /// </summary>
    public interface ivProgrammableResource
    {
    }
}
