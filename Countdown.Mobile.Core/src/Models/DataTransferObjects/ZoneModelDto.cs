namespace Countdown.Mobile.Core.Models.DataTransferObjects
{
    /// <summary>
    /// A zone choice: Value is its label and OffsetModifier its UTC offset now, e.g. "(UTC+01:00)".
    /// A default instance has every field null.
    /// </summary>
    public struct ZoneModelDto
    {
        public ZoneModelDto(string id, string value, string offsetModifier)
        {
            Id = id;
            Value = value;
            OffsetModifier = offsetModifier;
        }

        public string Id { get; }

        public string Value { get; }

        public string OffsetModifier { get; }
    }
}
