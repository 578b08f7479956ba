using Xunit;

// The gold, medal and damage labels all go through this.
public class NumberFormatTests : GameTest {

	[Fact]
	public void BigNumbersKeepFourDigitsAndTheirUnit()
	{
		Assert.Equal("999", BigNumberUtil.ToBigNumber("999"));
		Assert.Equal("1.500K", BigNumberUtil.ToBigNumber("1500"));
		Assert.Equal("1.234M", BigNumberUtil.ToBigNumber("1234567"));
		Assert.Equal("12.345T", BigNumberUtil.ToBigNumber("12345678901234"));
		Assert.Equal("1.000AA", BigNumberUtil.ToBigNumber("1000000000000000"));
	}
}
