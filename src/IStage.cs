/*
 * Contract for a stage driven through begin, operate and end, reporting completion.
 */
using UnityEngine;

public interface IStage
{
	void begin();
	void operate();
	void end();
	bool isFinished{ get; }
}
