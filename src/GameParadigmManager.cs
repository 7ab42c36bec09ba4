/*
 * Holds the current color and race bonus in a static Paradigm set through SetParadigm; the static
 * getters read it without an instance and return the struct's default enum values until a paradigm
 * is set.
 */
using UnityEngine;
using Google2u;
/// <summary>
/// This class where the new paradigm is set and read
/// </summary>
public class GameParadigmManager : MonoBehaviour
{
    private static Paradigm _paradigm;

    // Getters
    public static ColorType colorBonus {get{return _paradigm.colorBonus;}}
    public static RaceDB.rowIds raceBonus{ get {return _paradigm.raceBonus;}}    
				
	private static GameParadigmManager _instance;

	public static GameParadigmManager Instance
	{
		get { return _instance; }
	}
	private void Awake()
	{
		if( _instance == null)
		{
			_instance = this;
		}
		
		if(_instance != this)
		{
			Destroy(gameObject);
		}
	}

    public void SetParadigm(Paradigm p)
    {
        _paradigm = p;
    }
}
