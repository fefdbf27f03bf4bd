namespace hilos
{
    /// <summary>
    /// Ordinal values follow declaration order, so reordering changes stored or compared numbers.
    /// </summary>
    public enum hiloEstado
    {
        Corriendo,
        Pause,
        Cancelada,
        Terminada
    }
}
