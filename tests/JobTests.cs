// One short test for each thing the game does, each driven as a player would through the example's scenes.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts from Game's constructor, which gives a fresh engine and its own settings file,
/// and runs one frame in VelnefenTest2. Game.Dispose fails the test if any script threw, so every
/// flow below must also run without a logged exception.
/// </summary>
public class JobTests : Game
{
    [Theory]
    [InlineData("Arcade", typeof(ArcadeMenu))]
    [InlineData("Career", typeof(CareerMenu))]
    [InlineData("League table", typeof(LeagueTable))]
    public void mainMenuOpensArcadeCareerAndLeagueTable(string button, Type opened)
    {
        // The click helper runs two frames: the first delivers the click to the control at that
        // index in the last drawn list, and the second redraws, so Host.controls shows the result.
        // Every menu is a component of the one object named menu.
        click(button);
        Assert.True(((Behaviour)GameObject.Find("menu").GetComponent(opened)).enabled);
        Assert.False(menu<MainMenu>().enabled);
    }

    [Fact]
    public void arcadeFirstRunSavesTheNameGivesCashAndStartsLeagueOne()
    {
        click("Arcade");
        Assert.True(shows("Player name"));
        type("Bob");
        click("OK");
        Assert.Equal("Bob", PlayerPrefs.GetString("HumanPlayerName"));
        Assert.Equal(1, PlayerPrefs.GetInt("HumanPlayerNameSet"));
        Assert.Equal(700, cash);
        LeagueData league = menu<LeagueData>();
        Assert.Equal("Beginners competion leauge", league.leagueName);
        Assert.Equal(1, PlayerPrefs.GetInt("LeagueId"));
        Assert.Equal(4, league.standings.Length);
        Assert.Equal("Bob", league.standings[0].name);
        Assert.Equal("ArcadeIconStandardRace", cell(45));
    }

    [Fact]
    public void levelGridShowsFiftyLevelsInStagesAndOpensOnlyUnlockedOnes()
    {
        startArcade();
        ArcadeData data = menu<ArcadeData>();
        Assert.Equal(50, Host.controls.Count(c => c.text != null && c.text.StartsWith("ArcadeIcon")));
        Assert.Equal(new[] { "ArcadeIconStandardRace", "ArcadeIconDemolition", "ArcadeIconSportRace" }, new[] { cell(45), cell(46), cell(47) });
        Assert.Equal("ArcadeIconDeliver", cell(49));
        Assert.Equal("ArcadeIconLocked", cell(44));
        Assert.Equal("ArcadeIconSportRaceLocked", cell(40));
        Assert.True(shows("Stage10") && shows("You need 12 points from Stage 1 to unlock."));
        // The bottom row, cells 45 to 49, holds levels 0 to 4. So levels[0].points = 2 shows as
        // 2nd on cell 45, and levels[3].isNew shows as New on cell 48.
        data.levels[0].points = 2;
        data.levels[3].isNew = true;
        // One frame lets OnGUI redraw the grid from the changed data before the cells are read.
        frames(1);
        Assert.Equal("ArcadeIconStandardRace2nd", cell(45));
        Assert.Equal("ArcadeIconStandardRaceNew", cell(48));

        // Cells are numbered from the top left in rows of five, while levels count up from the
        // bottom row: level = (9 − cell / 5) × 5 + cell % 5. So cell 40 is level 5, cell 4 is
        // level 49, cell 46 is level 1 and cell 0 is level 45. A locked cell still sets
        // racingLevel but must leave the grid open.
        clickCell(40);
        Assert.Equal(5, data.racingLevel);
        Assert.True(menu<ArcadeMenu>().enabled);
        Assert.False(menu<CarSelectionMenu>().enabled);
        clickCell(4);
        Assert.Equal(49, data.racingLevel);
        clickCell(46);
        Assert.Equal(1, data.racingLevel);
        Assert.True(menu<CarSelectionMenu>().enabled);
        Assert.False(menu<ArcadeMenu>().enabled);
        // Back leaves car selection for the grid. Level 45 is then unlocked by hand, so that
        // unlocking alone must let cell 0 open car selection.
        click("Back");
        data.levels[45].locked = false;
        clickCell(0);
        Assert.Equal(45, data.racingLevel);
        Assert.True(menu<CarSelectionMenu>().enabled);

        // The first Back leaves car selection for the grid, and the second leaves the grid for the
        // main menu.
        click("Back");
        click("Back");
        Assert.True(menu<MainMenu>().enabled);
        Assert.True(shows("Arcade"));
    }

    [Fact]
    public void arcadeResetClearsProgressNameAndCashOnlyWhenConfirmed()
    {
        startArcade();
        ArcadeData data = menu<ArcadeData>();
        // Running updateDataAfterRace(1) on level 0 gives that level 3 points, as the first assert
        // shows. NO must keep those points and the 700 cash. YES must zero the points, the saved
        // points, the cash and the name flag, and ask for a name again.
        data.racingLevel = 0;
        data.updateDataAfterRace(1);
        click("Reset");
        click("NO");
        Assert.Equal(3, data.levels[0].points);
        Assert.Equal(700, cash);
        click("Reset");
        Assert.True(shows("Do You really want to reset?"));
        click("YES");
        Assert.Equal(0, data.levels[0].points);
        Assert.Equal(0, PlayerPrefs.GetInt("ArcadeLevel0Points"));
        Assert.Equal(0, cash);
        Assert.Equal(0, PlayerPrefs.GetInt("HumanPlayerNameSet"));
        Assert.True(shows("Player name"));
    }

    [Fact]
    public void carSelectionShowsCashSellsCarsAndUpgradesForCash()
    {
        startArcade();
        clickCell(45);
        Assert.True(shows("Cash  700   $"));
        // Cash is written straight to the settings as 5100, so that car 1 for 3000 plus the three
        // level-1 parts for 800, 600 and 700 leaves exactly 0: 5100 − 3000 − 2100 = 0.
        PlayerPrefs.SetInt("PlayerCash", 5100);
        click("Buy \n 3000 $");
        ArcadeData data = menu<ArcadeData>();
        Assert.True(data.playerHasCar(1));
        click("Upgrade");
        click("Upgrade Engine 1 \n18% to engine power\n 800 $");
        click("Upgrade Suspension 1 \nBetter handling\n600 $");
        click("Upgrade Weight 1 \nReduce weight by 12%\n700 $");
        Assert.Equal(new[] { 1, 1, 1 }, new[] { data.playerHasPart(0, 0), data.playerHasPart(0, 1), data.playerHasPart(0, 2) });
        Assert.Equal(0, cash);
        Assert.True(shows("Upgrade Engine 2 \n25% to engine power\n1700 $"));
    }

    [Fact]
    public void raceStartLoadsTheLevelWithThePlayersCarTheCameraAndNamedOpponents()
    {
        startArcade();
        // The asserts after race() check what the race start saved for this part choice and for
        // car 1.
        menu<ArcadeData>().partBought(0, 1, 2);
        CarManager carManager = GameObject.Find("CarManagerName").GetComponent<CarManager>();
        GameObject firstCamera = carManager.currentCamera;
        // Changing the player's car must replace the selection camera: one frame later the old
        // camera tests false, because its destroy ran at the end of that frame.
        carManager.setPlayerCar(1);
        frames(1);
        Assert.False(firstCamera);
        race();
        Assert.Equal("RaceSummer1", Host.scene);
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerSetHood"));
        Assert.Equal(2, PlayerPrefs.GetInt("PlayerSetSuspension"));
        GameObject player = car();
        Assert.Equal("(94.50, 3.00, -40.00)", player.transform.position.ToString());
        Transform camera = GameObject.Find("camera(Clone)").transform;
        // With the car moved to the origin, one frame of following must place the camera between z
        // −32 and −20 and at a height of 6 to 12.
        player.transform.position = new Vector3(0, 3, 0);
        frames(1);
        Assert.InRange(camera.position.z, -32, -20);
        Assert.InRange(camera.position.y, 6, 12);

        LeagueData league = menu<LeagueData>();
        int[] cars = menu<ArcadeData>().levels[0].cars;
        // Standings 1 to 3 are the opponents. Opponent i must use the level's car cars[i − 1],
        // saved under OpoCar plus the name of its car object, inRaceCar plus the standing's name.
        for (int i = 1; i < 4; i++)
        {
            GameObject opponent = car(league.standings[i].name);
            Assert.True(opponent);
            Assert.Equal(cars[i - 1], PlayerPrefs.GetInt("OpoCar" + opponent.name));
        }
    }

    [Fact]
    public void drivingKeysAndTouchesSetWheelTorquesAndSteeringAndSpeedShowsInMph()
    {
        startArcade();
        race();
        GameObject player = car();
        WheelCollider left = wheel(player, "wheelFL"), right = wheel(player, "wheelFR");
        // Gas must reach only the front wheels. Five frames of UpArrow give wheelFL torque while
        // wheelRL stays at 0, releasing the key gives 0, and DownArrow makes the torque negative.
        Host.hold(KeyCode.UpArrow);
        frames(5);
        Assert.True(left.motorTorque > 0);
        Assert.Equal(0, wheel(player, "wheelRL").motorTorque);
        Host.release(KeyCode.UpArrow);
        frames(1);
        Assert.Equal(0, left.motorTorque);
        Host.hold(KeyCode.DownArrow);
        frames(1);
        Assert.True(left.motorTorque < 0);
        Host.release(KeyCode.DownArrow);

        // A touch at x 700 of the 800-wide screen must give gas. With the body set to 16 forward,
        // a touch at y 100 instead of 200 must set a brake torque of 150, and lifting the finger
        // clears it.
        Host.touch(700, 200);
        frames(1);
        Assert.True(left.motorTorque > 0);
        Assert.Equal(0, wheel(player, "wheelRR").motorTorque);
        player.rigidbody.velocity = new Vector3(0, 0, 16);
        Host.touch(700, 100);
        frames(1);
        Assert.Equal(150, left.brakeTorque);
        Host.untouch();
        frames(1);
        Assert.Equal(0, left.brakeTorque);

        Host.hold(KeyCode.LeftArrow);
        frames(10);
        Assert.True(left.steerAngle < 0);
        Assert.Equal(left.steerAngle, right.steerAngle);
        // Bodies are never moved, so the velocity of 16 set earlier still holds here, and the
        // speed readout must show it as 36 mph.
        Assert.True(shows("36") && shows(" mph"));

        // A race manager that starts after the player's car exists hands it the gas too.
        UnityEngine.Object.Destroy(GameObject.Find("Finish").GetComponent<InRaceManager>());
        // The destroy takes effect at the end of this frame. The new InRaceManager wakes at once
        // when added and starts in the next frame, while the player's car already exists.
        frames(1);
        GameObject.Find("Finish").AddComponent<InRaceManager>();
        Host.hold(KeyCode.UpArrow);
        frames(3);
        Assert.True(left.motorTorque > 0);
    }

    [Fact]
    public void opponentsDriveByWantedSpeedSlowDownInZonesAndResetWhenStuck()
    {
        startArcade();
        race();
        GameObject opponent = car(menu<LeagueData>().standings[1].name);
        WheelCollider left = wheel(opponent, "wheelFL");
        // 110 frames, which is 2.2 s of game time at 0.02 s a frame, let the opponent get going. A
        // speed of 200 must then make it brake within four frames.
        frames(110);
        Assert.True(left.motorTorque > 0);
        opponent.rigidbody.velocity = new Vector3(0, 0, 200);
        frames(4);
        Assert.True(left.brakeTorque > 0);

        // The gas manager is a private field, so its slow-down speeds are read by reflection.
        // Entering the SlowDown trigger must drop the first speed below 28, and leaving it must
        // raise the speed above 29.
        object gasManager = field<object>(GameObject.Find("OpoCarsManagerHolder").GetComponent<OpoCarsManager>(), "gasManager");
        enter("SlowDown", opponent.name);
        Assert.True(field<float[]>(gasManager, "opoSlowDownRandomizedArray")[0] < 28);
        Assert.True(Host.exit("SlowDown", opponent.name));
        frames(1);
        Assert.True(field<float[]>(gasManager, "opoSlowDownRandomizedArray")[0] > 29);

        // Stopped for 400 frames (8 s), the opponent must be put back at y 10, z −80, the same
        // spot that Reset Car uses in pauseResumeResetCarAndQuitRace.
        opponent.rigidbody.velocity = Vector3.zero;
        frames(400);
        Assert.Equal(10, opponent.transform.position.y, 3);
        Assert.Equal(-80, opponent.transform.position.z, 3);
    }

    [Fact]
    public void lapsCountCheckpointsAndTheFinishWaitsForTheLastLap()
    {
        // Three checkpoints and then Finish make one lap. The race has two laps, and only the
        // second finish offers Count times.
        startArcade();
        race();
        Assert.True(shows("LAP 1/2"));
        lap();
        Assert.True(shows("LAP 2/2"));
        Assert.False(shows("Count times"));
        lap();
        Assert.True(shows("Count times"));
    }

    [Fact]
    public void pauseResumeResetCarAndQuitRace()
    {
        startArcade();
        race();
        GameObject player = car();
        player.transform.position = new Vector3(0, 0, 0);
        click("Reset Car");
        Assert.Equal(10, player.transform.position.y, 3);
        Assert.Equal(-80, player.transform.position.z, 3);

        // PAUSE sets timeScale to 0, so later frames get a deltaTime of 0. QUIT RACE must set it
        // back to 1 and return to the menu scene without a reward: cell 45 stays plain and cash
        // stays 700.
        click("PAUSE");
        Assert.Equal(0, Time.timeScale);
        Assert.True(shows("Race paused"));
        click("RESUME");
        Assert.Equal(1, Time.timeScale);
        click("PAUSE");
        click("QUIT RACE!");
        Assert.Equal("VelnefenTest2", Host.scene);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("ArcadeIconStandardRace", cell(45));
        Assert.Equal(700, cash);
    }

    [Fact]
    public void finishingShowsResultsPaysThePrizeSavesPointsAndReturnsToTheGrid()
    {
        startArcade();
        race();
        lap();
        lap();
        // Count times must list the results in ascending time with the player first, pay 700 so
        // that cash goes from 700 to 1400, and save 3 points for level 0.
        click("Count times");
        RaceResults[] results = menu<LeagueData>().raceResults;
        Assert.Equal("Bob", results[0].name);
        Assert.Equal(results.Select(r => r.time).OrderBy(t => t), results.Select(r => r.time));
        Assert.True(shows(results[3].name) && shows("700$") && shows(" 400 $"));
        Assert.Equal(1400, cash);
        Assert.Equal(3, PlayerPrefs.GetInt("ArcadeLevel0Points"));
        // NEXT returns to the menu scene, where cell 45 must now show the 1st icon.
        click("NEXT");
        Assert.Equal("VelnefenTest2", Host.scene);
        Assert.Equal("ArcadeIconStandardRace1st", cell(45));
    }

    [Fact]
    public void demolitionEndsWhenEveryBlockIsReached()
    {
        startArcade();
        // Cell 46 is level 1, a demolition in scene Demol1. A block reached twice must count once,
        // and only the third distinct block ends the level, paying 700 and giving 3 points.
        race(46);
        Assert.Equal("Demol1", Host.scene);
        enter("Collector", "block0");
        enter("Collector", "block0");
        enter("Collector", "block1");
        Assert.False(shows("NEXT"));
        enter("Collector", "block2");
        Assert.True(shows("NEXT"));
        Assert.Equal(1400, cash);
        Assert.Equal(3, menu<ArcadeData>().levels[1].points);
    }

    [Fact]
    public void careerMenuTakesANameAndResetsTheCareer()
    {
        // A Career start with the name Ann gives 0 cash and league 0, unlike Arcade's 700 and
        // league 1.
        click("Career");
        type("Ann");
        click("OK");
        Assert.Equal("Ann", PlayerPrefs.GetString("HumanPlayerName"));
        Assert.Equal(0, cash);
        LeagueData league = menu<LeagueData>();
        Assert.Equal("Ann", league.standings[0].name);
        Assert.Equal(0, league.LeagueId);
        Assert.True(shows("Grid 1"));

        // The career is moved on to league 3 with engine part 2, and wantToReset is set for one
        // frame before Reset career is clicked. The reset must restore 700 cash, engine 0 and
        // league 0, and set wantToReset back to 0.
        league.startLeague(3);
        PlayerPrefs.SetInt("PlayerSetEngine", 2);
        menu<CareerMenu>().wantToReset = 1;
        frames(1);
        click("Reset career");
        Assert.Equal(700, cash);
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerSetEngine"));
        Assert.Equal(0, league.LeagueId);
        Assert.Equal(0, menu<CareerMenu>().wantToReset);
    }

    [Fact]
    public void leagueTableShowsTheLeagueAndGoesBackToTheCareerMenu()
    {
        // With no career started, the table must show the entry league with 3 races left. Back
        // from the table must lead to the career menu, not the main menu.
        click("League table");
        LeagueData league = menu<LeagueData>();
        Assert.True(shows("Beginner entry leauge") && shows("Races left : 3"));
        Assert.True(shows(league.standings[3].name) && shows("0"));
        click("Back");
        Assert.True(menu<CareerMenu>().enabled);
        Assert.False(menu<LeagueTable>().enabled);
    }

    [Fact]
    public void progressSurvivesARestartAndASavedPlayerRacesAtOnce()
    {
        // Winning level 1 raises cash from 700 to 1400, and Suspension 1 for 600 brings it to 800.
        // Restart keeps only the settings file, so the points, the part and the cash must all be
        // read back from it.
        startArcade();
        race(46);
        for (int i = 0; i < 3; i++)
            enter("Collector", "block" + i);
        click("NEXT");
        clickCell(45);
        click("Upgrade");
        click("Upgrade Suspension 1 \nBetter handling\n600 $");

        restart();
        ArcadeData data = menu<ArcadeData>();
        Assert.Equal(3, data.levels[1].points);
        Assert.Equal(1, data.playerHasPart(0, 1));
        Assert.Equal(800, cash);
        // A saved name skips the name prompt. The bought suspension must appear as a forward
        // stiffness of 2 on both front wheels, and the gas must still work.
        click("Arcade");
        Assert.False(shows("Player name"));
        race();
        Assert.Equal("Bob", menu<LeagueData>().standings[0].name);
        Assert.Equal(new[] { 2f, 2f }, new[] { wheel(car(), "wheelFL").forwardFriction.stiffness, wheel(car(), "wheelFR").forwardFriction.stiffness });
        Host.hold(KeyCode.UpArrow);
        frames(3);
        Assert.True(wheel(car(), "wheelFL").motorTorque > 0);
    }

    [Fact]
    public void playerManagerSavesLoadsNamesAndZeroes()
    {
        // Round trip through the settings: save writes the name and cash, zeroData gives Player, 0
        // and 0, and load must restore all three values, totalEarnings included.
        PlayerManager player = menu<PlayerManager>();
        player.setName("Eve");
        player.cash = 1234;
        player.totalEarnings = 99;
        player.save();
        Assert.Equal("Eve", PlayerPrefs.GetString("HumanPlayerName"));
        Assert.Equal(1234, cash);
        player.zeroData();
        Assert.Equal(("Player", 0, 0), (player.playerName, player.cash, player.totalEarnings));
        player.load();
        Assert.Equal(("Eve", 1234, 99), (player.playerName, player.cash, player.totalEarnings));
    }

    [Fact]
    public void raceSceneScriptsRemoveTheInfoRockTheRampDressTheRiderAndWorkTheWheels()
    {
        startArcade();
        race();
        GameObject player = car();
        // Resources.Load gives a texture only when Resources/Racer0.png exists beside the build,
        // so this check also needs that file.
        Assert.Equal("Racer0", player.GetComponentsInChildren<Renderer>()[0].material.GetTexture("_MainTex").name);
        Assert.True(GameObject.Find("info"));
        // 180 frames, which is 3.6 s, must remove the info object. The ramp must end up tilted, so
        // its up vector has a z part.
        frames(180);
        Assert.False(GameObject.Find("info"));
        Assert.True(GameObject.Find("ramp").transform.up.z != 0);

        WheelCollider left = wheel(player, "wheelFL");
        Transform holder = left.GetComponent<WheelSuspension>().wheelHolder.transform;
        Transform model = left.GetComponent<WheelSuspension>().wheelModel.transform;
        // The race starts the car at y 3, beyond a wheel's reach of 0.8 (radius 0.5 plus
        // suspension 0.3). Out of reach, the wheel model must hang at −0.3.
        Assert.Equal(-0.3f, model.localPosition.y, 3);
        // With the car lowered to y 0.5, one frame must lift the model to local y 1, turn the
        // holder with the steering and add more than 10000 of upward force.
        player.transform.position = new Vector3(0, 0.5f, 0);
        wheel(player, "wheelFR").transform.localPosition = new Vector3(0.8f, 0.5f, 1.2f);
        float force = player.rigidbody.addedForce.y;
        Host.hold(KeyCode.RightArrow);
        frames(1);
        Assert.Equal(1, model.localPosition.y, 3);
        Assert.Equal(left.steerAngle, holder.localEulerAngles.y, 3);
        Assert.True(player.rigidbody.addedForce.y - force > 10000);
        Assert.Equal(0.6f, left.sidewaysFriction.stiffness);
        // At 30 forward, the rear wheels' sideways stiffness must fall to 1.5 / 40 = 0.0375, and
        // no tire-slip object may be spawned.
        player.rigidbody.velocity = new Vector3(0, 0, 30);
        frames(1);
        Assert.Equal(1.5f / 40, wheel(player, "wheelRR").sidewaysFriction.stiffness, 4);
        Assert.False(GameObject.Find("tireSlip(Clone)"));
    }

    [Fact]
    public void inputSceneMovesTheCubeFollowsItAndSwitchesTarget()
    {
        // loadScene first destroys the menu scene's root objects. Ten frames of RightArrow must
        // bring the cube to x 1 with the camera's exposed value matching its position, and Space
        // must switch the follow target to Cube1.
        Host.loadScene("Input");
        Transform cube = GameObject.Find("Cube").transform;
        Follow follow = GameObject.Find("Main Camera").GetComponent<Follow>();
        Host.hold(KeyCode.RightArrow);
        frames(10);
        Assert.Equal(1, cube.position.x, 3);
        Assert.Equal(cube.position, follow.exposed);
        Host.hold(KeyCode.Space);
        frames(1);
        Assert.Equal("Cube1", follow.target.name);
    }
}
