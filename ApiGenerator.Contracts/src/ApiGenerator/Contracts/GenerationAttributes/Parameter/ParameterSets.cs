namespace ApiGenerator.Contracts.GenerationAttributes.Parameter
{
    /// <summary>
    /// Names of the parameter sets that <see cref="ParamSet"/> and <see cref="Method.DefaultParamSet"/> take.
    /// </summary>
    public static class ApiParameterSets
    {
        public const string None = "None";
        public const string ById = "ById";
        public const string ByObject = "ByObject";
        public const string AtomicValues = "AtomicValues";
        public const string ConnectionString = "ConnectionString";
    }

    public static class ParameterSetNames
    {
        public const string ById = ApiParameterSets.ById;
        public const string ByObject = ApiParameterSets.ByObject;
    }
}
