namespace CnControls
{
    /// <summary>
    /// Оси для плоскости устройства
    /// </summary>
    public class VirtualAxis
    {
        /// <summary>
        /// Конструктор с параметрами
        /// </summary>
        /// <param name="name">Имя оси</param>
        public VirtualAxis(string name)
        {
            // Value is a float auto-property, so the axis reads 0 until something sets it.
            Name = name;
        }

        /// <summary>
        /// Получить или установить имя оси
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Получить или установить значение оси
        /// </summary>
        public float Value { get; set; }
    }
}
