// The rules, branches and error paths the game's features rest on, related cases grouped.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the game through the inherited harness (starting arcade mode, racing, stepping frames,
/// clicking labelled controls, reading on-screen text) and checks arcade unlocking, prize and
/// points rules, result ordering, lap counting, shop refusals, league draws, car physics set-up and
/// opponent steering. Most tests open arcade mode first, then read or set state on menu components
/// fetched with menu&lt;T&gt;() or through PlayerPrefs. A test then asserts both that state and
/// what the screen shows.
/// </summary>
public class RuleTests : Game
{
    [Fact]
    public void theNextStageUnlocksAtTwelvePointsFromTheStageBefore()
    {
        startArcade();
        ArcadeData data = menu<ArcadeData>();
        // Points per race are 4 minus the place, as the next test checks, so these places give
        // 3+3+3+2 = 11, one short of the 12 needed.
        int[] places = { 1, 1, 1, 2 };
        for (int level = 0; level < 4; level++)
        {
            data.racingLevel = level;
            data.updateDataAfterRace(places[level]);
        }
        Assert.Equal(1, data.getPointsToUnlock());
        Assert.True(data.levels[5].locked);
        // A third place in the fifth level adds the missing point, reaching 12 and unlocking the
        // next five levels, all flagged as new.
        data.racingLevel = 4;
        data.updateDataAfterRace(3);
        Assert.True(data.levels.Skip(5).Take(5).All(l => !l.locked && l.isNew));
        Assert.True(data.levels[10].locked);
        Assert.Equal(3, data.getLastUnlockedStage());
        // The unlock hint only appears after a frame has been drawn.
        frames(1);
        Assert.True(shows("You need 12 points from Stage 2 to unlock."));
    }

    [Fact]
    public void prizeDependsOnThePlaceLessTheBonusForPointsAlreadyWon()
    {
        startArcade();
        race();
        GeneralManager general = menu<GeneralManager>();
        LeagueData league = menu<LeagueData>();
        // Each row is the points already won on the level, Bob's place and the prize expected.
        // Second place pays 400 from zero points, but nothing once 2 or more points are held.
        int[,] cases = { { 0, 2, 400 }, { 3, 1, 500 }, { 2, 2, 0 }, { 1, 3, 0 }, { 0, 4, 0 } };
        int best = 0;
        for (int i = 0; i < cases.GetLength(0); i++)
        {
            league.arcadePrevPoints = cases[i, 0];
            int opponent = 1;
            foreach (RaceResults result in league.raceResults)
                result.time = result.name == "Bob" ? cases[i, 1] - 0.5f : opponent++;
            int before = cash;
            general.onRaceOver(0);
            Assert.Equal(cases[i, 2], cash - before);
            // The level keeps the best points ever earned, never lowering them after a worse race.
            best = System.Math.Max(best, 4 - cases[i, 1]);
            Assert.Equal(best, menu<ArcadeData>().levels[0].points);
        }
        // Bob skips the array, so the three opponents take -1, 3 and -1 in turn.
        float[] times = { -1, 3, -1 };
        int unfinished = 0;
        foreach (RaceResults result in league.raceResults)
            result.time = result.name == "Bob" ? 5 : times[unfinished++];
        general.onRaceOver(0);
        // Finished times sort ascending, and the unfinished -1 entries go last.
        Assert.Equal(new[] { 3f, 5f, -1f, -1f }, league.raceResults.Select(r => r.time));
    }

    [Fact]
    public void demolitionPlacesComeFromTheLevelsTimes()
    {
        startArcade();
        race(46);
        ArcadeData data = menu<ArcadeData>();
        // A time of 50 sits second among the level's 40, 50, 60 and 80, giving 2 points and a 400
        // prize on top of the starting cash.
        menu<GeneralManager>().onRaceOver(50);
        Assert.Equal(2, data.levels[1].points);
        Assert.Equal(1100, cash);
        Assert.Equal(new[] { 40f, 50f, 60f, 80f }, menu<LeagueData>().raceResults.Select(r => r.time));
        // A time slower than every level time is last place, which adds neither points nor cash.
        menu<GeneralManager>().onRaceOver(80.5f);
        Assert.Equal(2, data.levels[1].points);
        Assert.Equal(1100, cash);
    }

    [Fact]
    public void resultsAreSortedByFinishTimeAndThePlacePaysItsPrize()
    {
        startArcade();
        race();
        LeagueData league = menu<LeagueData>();
        string first = league.standings[1].name, second = league.standings[2].name;
        lap(first);
        lap(first);
        lap(second);
        lap(second);
        // The frame gap makes Bob finish after both opponents, while the last opponent never
        // finishes.
        frames(5);
        lap();
        lap();
        click("Count times");
        Assert.Equal(new[] { first, second, "Bob", league.standings[3].name }, league.raceResults.Select(r => r.name));
        Assert.True(shows("200$"));
        // The 200 third-place prize on top of the starting cash.
        Assert.Equal(900, cash);
        Assert.Equal(1, menu<ArcadeData>().levels[0].points);
    }

    [Fact]
    public void theFinishCountsALapOnlyAfterEveryCheckpointInOrder()
    {
        startArcade();
        race();
        // Checkpoints passed out of order leave the lap counter on lap 1.
        enter("Checkpoint1", "inRaceCarBob");
        enter("Checkpoint0", "inRaceCarBob");
        enter("Checkpoint2", "inRaceCarBob");
        enter("Finish", "inRaceCarBob");
        Assert.True(shows("LAP 1/2"));
        // Skipping checkpoint 0 also fails to count the lap.
        enter("Checkpoint1", "inRaceCarBob");
        enter("Checkpoint2", "inRaceCarBob");
        enter("Finish", "inRaceCarBob");
        Assert.True(shows("LAP 1/2"));
        lap();
        Assert.True(shows("LAP 2/2"));
        // The race runs two laps, so "Count times" is not offered while Bob is still on lap 2.
        Assert.False(shows("Count times"));
    }

    [Fact]
    public void purchasesAndUpgradesAreRefusedWithoutCashOrOutOfOrder()
    {
        startArcade();
        clickCell(45);
        ArcadeData data = menu<ArcadeData>();
        click("Buy \n 3000 $");
        Assert.False(data.playerHasCar(1));
        click("Upgrade");
        // At 700 cash the 800 engine upgrade is refused, and the cash is left unchanged.
        click("Upgrade Engine 1 \n18% to engine power\n 800 $");
        Assert.Equal(0, data.playerHasPart(0, 0));
        Assert.Equal(700, cash);
        PlayerPrefs.SetInt("PlayerCash", 5000);
        // The second upgrade tier is refused until tier 1 is owned, whatever the cash.
        click("Upgrade 1 needed");
        Assert.True(shows("Upgrade 2 needed"));
        Assert.Equal(0, data.playerHasPart(0, 0));
        click("Upgrade Engine 1 \n18% to engine power\n 800 $");
        click("Upgraded");
        Assert.Equal(1, data.playerHasPart(0, 0));
        // 5000 minus the 800 paid for the first engine tier.
        Assert.Equal(4200, cash);

        PlayerPrefs.SetInt("PlayerOwnCar3", 0);
        PlayerPrefs.SetInt("PlayerCash", 1400);
        // Restarting makes the menus reload the edited PlayerPrefs values.
        restart();
        click("Arcade");
        clickCell(47);
        click("Buy \n\n 1500 $");
        Assert.False(menu<ArcadeData>().playerHasCar(3));
        PlayerPrefs.SetInt("PlayerCash", 1500);
        click("Buy \n\n 1500 $");
        Assert.True(menu<ArcadeData>().playerHasCar(3));
        Assert.Equal(0, cash);
    }

    [Fact]
    public void leaguesDrawDistinctOpponentsNeverNamedAsTheHuman()
    {
        LeagueData league = menu<LeagueData>();
        league.humanPlayerName = "Garry";
        for (int i = 0; i < 300; i++)
        {
            // Cycles league ids 0 to 6. The last draw, i = 299, is league 299 % 7 = 5, which the
            // assertions after the loop check.
            league.startLeague(i % 7);
            string[] names = league.standings.Select(s => s.name).ToArray();
            // The human always takes the first standing.
            Assert.Equal("Garry", names[0]);
            Assert.Equal(4, names.Distinct().Count());
            Assert.All(league.standings, s => Assert.Equal(0, s.points));
        }
        Assert.Equal("Pro league", league.leagueName);
        Assert.Equal(5, league.NumberOfRaces);
        Assert.Equal(5, PlayerPrefs.GetInt("LeagueId"));
    }

    [Fact]
    public void carTypeAndPartsSetTorqueBrakesSuspensionCentreOfMassAndMass()
    {
        startArcade();
        ArcadeData data = menu<ArcadeData>();
        data.carBought(4);
        data.partBought(4, 0, 2);
        data.partBought(4, 1, 3);
        data.partBought(4, 2, 2);
        PlayerPrefs.SetInt("PlayerSetBrakes", 1);
        clickCell(47);
        Host.click(Host.controls.FindLastIndex(c => c.text == "Race"));
        frames(2);
        GameObject player = car();
        Host.hold(KeyCode.UpArrow);
        frames(60);
        // Front and rear wheels start from different base torques, and both are scaled by the same
        // two factors from the bought parts.
        Assert.Equal(90 * 1.17f * 1.02f, wheel(player, "wheelFL").motorTorque, 3);
        Assert.Equal(20 * 1.17f * 1.02f, wheel(player, "wheelRR").motorTorque, 3);
        Host.release(KeyCode.UpArrow);
        Host.hold(KeyCode.DownArrow);
        // Holding down while moving forward brakes with the motor cut rather than reversing.
        player.rigidbody.velocity = new Vector3(0, 0, 20);
        frames(1);
        foreach (WheelCollider wheel in player.GetComponentsInChildren<WheelCollider>())
        {
            Assert.Equal((200f, 0f), (wheel.brakeTorque, wheel.motorTorque));
            Assert.Equal(0.16f, wheel.suspensionDistance);
            Assert.Equal((14000f, 240f), (wheel.suspensionSpring.spring, wheel.suspensionSpring.damper));
        }
        Assert.Equal(-0.85f, player.rigidbody.centerOfMass.y);
        Assert.Equal(1394, player.rigidbody.mass);
    }

    [Fact]
    public void opponentsSlowForCornersAndSteerTowardTheirWaypoint()
    {
        startArcade();
        race();
        GameObject opponent = car(menu<LeagueData>().standings[1].name);
        opponent.rigidbody.velocity = new Vector3(0, 0, 20);
        Steer steer = opponent.GetComponent<Steer>();
        // After 101 frames the opponent's wanted speed is 150.
        frames(101);
        Assert.Equal(150, steer.wantedSpeed);
        Vector2 target = steer.getCurentWaypiontVect();
        // Placed 10 units short of its waypoint on both axes, the opponent cuts its wanted speed
        // into the 1–30 range.
        opponent.transform.position = new Vector3(target.x - 10, 0.5f, target.y - 10);
        frames(1);
        Assert.InRange(steer.wantedSpeed, 1, 30);
        // With the waypoint 60 units toward lower x the front wheel turns negative, and with it
        // toward higher x it turns positive.
        opponent.transform.position = new Vector3(target.x + 60, 0.5f, target.y - 60);
        frames(20);
        Assert.True(wheel(opponent, "wheelFL").steerAngle < -5);
        opponent.transform.position = new Vector3(target.x - 60, 0.5f, target.y - 60);
        frames(40);
        Assert.True(wheel(opponent, "wheelFL").steerAngle > 5);
    }
}
