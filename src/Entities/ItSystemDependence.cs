namespace GraphOfSystemDependencies.Entities
{
    /// <summary>
    /// Класс "Взаимодействие ИС"
    /// </summary>
    public class ItSystemDependence
    {
        /// <summary>
        /// The value comes from IntConverter in the CSV map and may be replaced by FixData.
        /// </summary>
        public int ConsumerRisId { get; set; }
        /// <summary>
        /// Имя сервиса (возможно ИС), которое потребляет ресурсы/сервис/логику поставщика ресурсов
        /// </summary>
        public string ConsumerName { get; set; }
        public int ProviderRisId { get; set; }

        /// <summary>
        /// Имя сервиса (возможно ИС), который поставляет ресурсы/сервис/логику для потребителя ресурсов
        /// </summary>
        public string ProviderName { get; set; }
        public string UsedTechnology { get; set; }
        /// <summary>
        /// Parsed by BoolConverter: any text containing "не" means false.
        /// </summary>
        public bool IsCriticalLink { get; set; }
    }
}
