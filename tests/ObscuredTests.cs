/*
 * Checks that an ObscuredShort still reads back the value it stored after the static crypto key
 * changes, both before and after ApplyNewCryptoKey re-encrypts it.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Xunit;

public class ObscuredTests
{
    [Fact]
    public void AnObscuredShortReadsBackWhatWasStoredAcrossANewKey()
    {
        ObscuredShort value = (short)1234;
        ObscuredShort.SetNewCryptoKey(77);
        Assert.Equal((short)1234, (short)value);
        value.ApplyNewCryptoKey();
        Assert.Equal((short)1234, (short)value);
        ObscuredShort.SetNewCryptoKey(214);
    }
}
