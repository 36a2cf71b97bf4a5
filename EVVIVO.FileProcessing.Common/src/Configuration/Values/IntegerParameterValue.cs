namespace EVVIVO.FileProcessing.Common.Configuration.Values
{
    public class IntegerParameterValue
    {
        public string Name { get; set; }
        public int Value { get; set; }
    }
}
