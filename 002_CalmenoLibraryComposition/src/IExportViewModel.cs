namespace Calmeno.Library.Composition
{
    /// <summary>
    /// The contract every [ExportViewModel] part is exported under; a marker with no members.
    /// </summary>
    public interface IExportViewModel
    {
    }
}
