/*
 * Holds arcade progress for a set number of levels, grouped into stages of five. The defaults come
 * from ArcadeConstants, and saved state in PlayerPrefs is laid over them, one key per level and
 * field. Start copies the defaults, loads any saved state, then creates the car store that the
 * purchase methods forward to. A stage opens once the stage before it holds 12 points, and
 * saveData checks this before writing. So the save after a race can open the next five levels. The
 * menu picks a level and race results are recorded through racingLevel, a zero-based index into
 * levels.
 */
using UnityEngine;

public class ArcadeData : MonoBehaviour
{
    public LevelData[] levels;
    public int levelsCount = 50;
    public int racingLevel;
    public int arcadeCash;
    private ArcadeCarsData carsData;

    // Use this for initialization
    private void  Start (){
        initializeLevels();
        
        carsData = new ArcadeCarsData();
    }
    
    // Update is called once per frame
    private void Update (){
    
    }
    
    public float getLevelTimes (int position){
        
        return levels[racingLevel].times[position];
        
    }
    
    public void initializeLevels (){
        ArcadeConstants arcadeConstants = new ArcadeConstants();
        
        levels = new LevelData[levelsCount];
        
        for(int i = 0 ; i < levelsCount ; i++){
            levels[i] = arcadeConstants.levels[i];
        }
        
        // Only saveData writes the ArcadeDataSaved flag, so on a first run the constants are used
        // unchanged.
        if( PlayerPrefs.GetInt("ArcadeDataSaved") == 1 )
            loadData();
    }
    
    public int getLastUnlockedStage(){
        
        for(int i = 0; i < levelsCount; i++){
            if(levels[i].locked){
                if(i<1)
                    i=1;
                
                // Returns the 1-based stage that holds the first locked level. For example, a
                // first locked index of 10 gives 10/5+1 = 3, and a lock on level 0 is treated as
                // index 1, which gives stage 1.
                return i/5 + 1;
            }
        }
        
        // With nothing locked, 50 levels give 11, one past the last stage, and checkUnlock and the
        // menu hint both skip that value.
        return levelsCount/5 + 1;
    }
    
    public int getPointsToUnlock(){
        int stage = getLastUnlockedStage();
        int points = 12;
        
        // Adds up the five levels of the stage before the locked one. For stage 3 that is indices
        // 5 to 9, and points of 3, 3, 2, 1 and 0 leave 12-9 = 3 still needed. A result of zero or
        // less means the next stage can open.
        for(int i=(stage-2)*5; i<(stage-1)*5; i++){
            points = points - levels[i].points;
        }
        
        return points;
    }
    
    public void saveData (){
        
        // Runs before writing, so a newly earned unlock is stored in the same save.
        checkUnlock();
        
        for(int i=0 ; i < levelsCount ; i++){
            PlayerPrefs.SetInt("ArcadeLevel"+ i + "Points", levels[i].points);
            int isNewTemp;
            if(levels[i].isNew)
                isNewTemp = 1;
            else 
                isNewTemp = 0;
            
            PlayerPrefs.SetInt("ArcadeLevel"+ i + "isNew", isNewTemp);
            
            int lockedTemp;
            if(levels[i].locked)
                lockedTemp = 1;
            else 
                lockedTemp = 0;
            
            PlayerPrefs.SetInt("ArcadeLevel"+ i + "locked", lockedTemp);
            
        }
        
        // Marks the prefs as filled, so the next initializeLevels loads them instead of keeping
        // the constants.
        PlayerPrefs.SetInt("ArcadeDataSaved", 1);
        
        Debug.Log("Arcade Data Saved");
        
    }
    
    public void loadData(){
        
        Debug.Log("Load data");
        
        for(int i=0 ; i < levelsCount ; i++){
            levels[i].points = PlayerPrefs.GetInt("ArcadeLevel"+ i + "Points");
            
            if(PlayerPrefs.GetInt("ArcadeLevel"+ i + "isNew") == 1)
                levels[i].isNew = true;
            else
                levels[i].isNew = false;
            
            if(PlayerPrefs.GetInt("ArcadeLevel"+ i + "locked") == 1)
                levels[i].locked = true;
            else
                levels[i].locked = false;
        }
        
    }
    
    private void checkUnlock(){
        
        // The second test stops unlocking once every stage is open, when getLastUnlockedStage
        // returns levelsCount/5+1.
        if(getPointsToUnlock() <= 0 && getLastUnlockedStage() <= levelsCount/5){
            int index = 0;
            for(int i=0; i < levelsCount; i++){
                if(levels[i].locked){
                    index = i;
                    break;
                }
            }
            
            // Opens the first locked level and the four after it, one whole stage, and flags them
            // new so the menu shows the new icons.
            for(int i=index; i<index+5; i++){
                levels[i].locked = false;
                levels[i].isNew = true;
            }
        }
    }
    
    public void resetData (){
        
        ArcadeConstants arcadeConstants = new ArcadeConstants();
        
        levels = new LevelData[levelsCount];
        
        for(int i = 0 ; i < levelsCount ; i++){
            levels[i] = arcadeConstants.levels[i];
            arcadeConstants.levels[i].points = 0;
            levels[i].points = 0;
        }
        
        // After a reset only stage 1 is open. The saveData that follows finds 12 points still
        // missing, so nothing more unlocks, and Start then rebuilds levels and carsData from the
        // prefs it just wrote.
        for(int i = 0; i < 5; i++){
            levels[i].locked = false;
        }
        
        for(int i = 5; i < levelsCount; i++){
            levels[i].locked = true;
        }

        carsData.resetCarData();
        saveData();
        Start();
    }
    
    public void updateDataAfterRace(int pos){
        
        Debug.Log("Updating data after race, pos: " + pos);
        int prevPoints = levels[racingLevel].points;
        
        // Places 1 to 4 set 3, 2, 1 and 0 points; any other position leaves the stored value
        // alone.
        if(pos==1){
            levels[racingLevel].points = 3;
        }else if(pos==2){
            levels[racingLevel].points = 2;
        }else if(pos==3){
            levels[racingLevel].points = 1;
        }else if(pos == 4){
            levels[racingLevel].points = 0;
        }
        // Keeps the best result: a stored 2 followed by a third place sets 1, then puts back 2.
        if(levels[racingLevel].points < prevPoints)
            levels[racingLevel].points = prevPoints;
        
        levels[racingLevel].isNew = false;
        
        saveData();
    }
    
    public bool playerHasCar(int carId){
        return carsData.playerHasCar(carId);
    }
    
    public int playerHasPart(int carId, int partId){
        return carsData.playerHasPart(carId, partId);
    }
    
    public void carBought(int carId){
        carsData.carBought(carId);
    }
    
    public void partBought(int carId, int partId, int level){
        carsData.partBought(carId, partId, level);
    }

    public bool inDemolitionMode()
    {
        // Level types 2 and 3 both count as demolition mode.
        if (levels[racingLevel].type == 2 || levels[racingLevel].type == 3)
            return true;

        return false;
    }

}
