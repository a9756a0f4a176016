/*
 * Checks the SellaNex data rules with no state shared between tests. Packed ids must come apart
 * into the numbers they were built from, and status flag enums must decode through their helper
 * methods. JSON must map onto the model's nested properties in both directions, and an error
 * reply's code must be read apart from its flag bits. Each fact builds its inputs from literals,
 * so the tests can run in any order.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SellaNex;
using SellaNex.Data;
using Xunit;

public class RulesTests
{
    [Fact]
    public void ComposedIdsDecomposeToTheirParts()
    {
        // System 12, panel 3, a loop/type index built from 2 and 5, and relative id 77 are packed
        // into one ulong, and decomposing it must return each part.
        ulong point = SellaNexHelper.ComposePointUId(12, 3, SellaNexHelper.ComposeLoopTypeIdx(2, 5), 77);
        var p = SellaNexHelper.DecomposePointUId(point);
        Assert.Equal((12UL, 3U, 77U), (p.systemId, p.panelId, p.pointRelativeId));
        Assert.Equal((2U, 5U), SellaNexHelper.DecomposeLoopTypeIdx(p.fireItemRelativeIdx));
        // A point's Id is the relative part of its UId, here 77.
        Assert.Equal(77U, new FirePoint { UId = point }.Id);
        Assert.Equal((12UL, 4U, 9U), SellaNexHelper.DecomposeZoneUId(SellaNexHelper.ComposeZoneUId(12, 4, 9)));
        Assert.Equal(31U, SellaNexHelper.DecomposeAudioAmpUId(SellaNexHelper.ComposeAudioAmpUId(12, 4, 31)).amp);
    }

    [Fact]
    public void StatusFlagsDecode()
    {
        // With no direction flag set, the relay reads as an input.
        Assert.Equal(FSD_IODirection.INPUT, ((FSD_IORelayStatus)0).GetDirection());
        Assert.Equal(FSD_IODirection.OUTPUT, FSD_IORelayStatus.DIRECTION_OUTPUT.GetDirection());
        Assert.Equal(FSD_IOPolarity.NORMALLY_OPENED, FSD_IORelayStatus.POLARITY_NORMALLY_OPEN.GetPolarity());
        Assert.True((FSD_DetectorStatus.CUSTOM | FSD_DetectorStatus.EXCLUDED).IsAlarmWarningCustom());
        Assert.True(FSD_DetectorStatus.EXCLUDED.IsBypassed());
        Assert.False(FSD_DetectorStatus.INIT_OPTICS.HasFaults());
        Assert.True(FSD_DetectorStatus.FAULT_FLOWMETER.HasFaults());

        var panel = new FirePanel { FaultCallMade = true };
        // Setting only FaultCallMade must raise neither FaultCallFail nor DiallerHasFaults.
        Assert.False(panel.FaultCallFail || panel.DiallerHasFaults);
    }

    [Fact]
    public void PointModeDecodesToTheWireModes()
    {
        var config = JsonConvert.DeserializeObject<FirePointConfig>("{\"Mode\":1}");
        Assert.Equal(PointType.MODE_INPUT_GAS_CURRENT, config.Mode);
    }

    [Fact]
    public void NestedPathsAreReadAndWritten()
    {
        var system = JsonConvert.DeserializeObject<FireSmokeSystem>(
            "{\"FwVersion\":\"2.1\",\"Config\":{\"Programming\":{\"options\":{\"fanRPM\":2400,\"flags\":{\"auxSupply\":1}}}}}");
        Assert.Equal("2.1", system.FwVersion);
        Assert.Equal(2400, system.Programming.Options.FanRPM);
        // The 1 at Config.Programming.options.flags.auxSupply reads as true.
        Assert.True(system.Programming.Options.AuxSupply);

        system.Programming.Options.AuxSupply = false;
        var json = JObject.Parse(JsonConvert.SerializeObject(system));
        // Setting the property to false must serialize as 0 at the same nested path, with fanRPM
        // kept beside it.
        Assert.Equal(0, (int)json.SelectToken("Config.Programming.options.flags.auxSupply"));
        Assert.Equal(2400, (int)json.SelectToken("Config.Programming.options.fanRPM"));
    }

    [Fact]
    public void ExtinguisherIdsDecomposeToTheGivenNumber()
    {
        Assert.Equal((12UL, 3U, 97U), SellaNexHelper.DecomposeExtinguisherUId(SellaNexHelper.ComposeExtinguisherUId(12, 3, 97)));
    }

    [Fact]
    public void ErrorCodeOfAnExceptionIgnoresTheStatusFlags()
    {
        // Bit 0x10000 is set above the code, yet the exception's ErrorCode must still come out as
        // INVALIDTOKEN.
        var reply = JObject.Parse("{\"Status\":" + (0x10000 | (int)ErrorCode.INVALIDTOKEN) + ",\"ErrMsg\":\"Invalid token\"}");
        Assert.Equal(ErrorCode.INVALIDTOKEN, new RESTTalmenexAPIException(reply).ErrorCode);
    }
}
