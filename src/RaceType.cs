using System.Collections.Generic;

/// <summary>
/// The kind of race that RaceManager runs: CircuitRace or EliminationRace.
/// </summary>
public interface RaceType {
	int totallaps{get; set;}
	bool isgamestart{get; set;}
	void UpdateRace(float time);
	List<BikerRaceProperties> getStandings();
}
