using System;
using ApiGenerator.Contracts.Objects;
using Xunit;

namespace ApiGenerator.Contracts.Tests
{
    public class GenerateApiHelperTests
    {
        [Fact]
        public void AParameterLeftOutGivesTheMethodsDefaultAndAGivenOneItsValue()
        {
            ApiParameter<bool> leftOut = null;
            Assert.True(leftOut.GetApiParameterValue(true));
            Assert.True(ApiParameter<bool>.None().GetValue(true));
            Assert.Equal(50, GenerateApiHelper.GetApiParameterValue(new ApiParameter<int>(), 50));

            ApiParameter<bool> givenFalse = false;
            Assert.False(givenFalse.GetValueForParameter(true));
            ApiParameter<string> givenNull = (string)null;
            Assert.Equal("default", GenerateApiHelper.GetApiParameterValue(givenNull, "default"));
        }

        [Fact]
        public void AReturnHasErrorsOnlyOnceAnErrorIsAddedOrTakenOver()
        {
            var inner = new ApiReturn<int>();
            inner.AddDebug("checked");
            var outer = new ApiReturn();
            outer.AppendOutputRecords(inner.OutputRecords);
            Assert.False(GenerateApiHelper.HasErrors(outer));

            inner.AddError(new ArgumentNullException("cluster"));
            outer.AppendOutputRecords(inner.OutputRecords);
            Assert.True(outer.HasErrors());
        }
    }
}
