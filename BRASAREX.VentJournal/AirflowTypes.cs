namespace BRASAREX.VentJournal
{
    /// <summary>
    /// Сторона участка рудника, на которой стоит замерная станция: входящий или исходящий поток.
    /// </summary>
    public enum AirflowTypes
    {
        Input,
        Output
    }
}
