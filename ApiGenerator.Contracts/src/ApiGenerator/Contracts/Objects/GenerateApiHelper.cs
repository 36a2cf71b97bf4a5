namespace ApiGenerator.Contracts.Objects
{
    /// <summary>
    /// Reads the parameters of an API method. A parameter that the caller left out (null, <see cref="ApiParameter{T}.None"/>,
    /// or given as null) gives the value that the method names for it; one that the caller gave gives its payload, even when
    /// that is the type's default.
    /// </summary>
    public static class GenerateApiHelper
    {
        public static T GetApiParameterValue<T>(this ApiParameter<T> parameter, T value = default(T))
        {
            return parameter != null && parameter.HasValue && parameter.Payload != null ? parameter.Payload : value;
        }

        public static T GetValue<T>(this ApiParameter<T> parameter, T value = default(T))
        {
            return GetApiParameterValue(parameter, value);
        }

        public static T GetValueForParameter<T>(this ApiParameter<T> parameter, T value = default(T))
        {
            return GetApiParameterValue(parameter, value);
        }

        public static bool HasErrors(ApiReturn apiReturn)
        {
            return apiReturn.HasErrors();
        }
    }
}
