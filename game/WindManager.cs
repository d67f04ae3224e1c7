/*
 * Keeps one global horizontal wind vector and changes it at random intervals. Start picks a random
 * heading, and Update counts down a timer. Each time the timer runs out, NewWind turns the heading
 * by a random angle, picks a new speed and duration, and rebuilds the vector. GetWind scales that
 * vector by vertical distance from a master construct, either the first one or the one nearest in
 * height, so wind is stronger farther from it.
 */
using UnityEngine;
using System.Collections.Generic;

public class WindManager : MonoBehaviour {
	
	private const float WIND_SPEED_MULTIPLIER_PER_UNIT_FROM_GROUND = 0.4f;
	private const float RADIANS_IN_360_DEGREES = 6.2831855f;

	[SerializeField]
	private float minWindSpeed = 3.0f;
	[SerializeField]
	private float maxWindSpeed = 7.0f;

	[SerializeField]
	private float minWindDuration = 5.0f;
	[SerializeField]
	private float maxWindDuration = 20.0f;
	
	[SerializeField]
	private float minWindAngleChange = 20.0f;
	[SerializeField]
	private float maxWindAngleChange = 40.0f;

	[SerializeField]
	private bool useNearestMasterConstruct = false;

	[SerializeField]
	internal Vector3 wind;
	private float windAngle;
	private float newWindTimer;
	private float newWindDuration;
	private float newWindDelta;
	private float windSpeed;

	private Quaternion windLookRotation;

	internal static WindManager instance {
		get { return Singleton<WindManager>.instance; }
	}

	// Use this for initialization
	void Start () {
		// The float overload of Random.Range picks a heading from 0 to one full turn in radians.
		windAngle = Random.Range(0, RADIANS_IN_360_DEGREES);
		NewWind();
	}
	
	// Update is called once per frame
	void Update () {
		newWindTimer -= Time.deltaTime;
		if(newWindTimer <= 0.0f) {
			NewWind();
		}
	}

	void NewWind() {
		// The heading always turns the same way, by 20 to 40 degrees with the defaults, converted
		// to radians before it is added.
		newWindDelta = Random.Range(minWindAngleChange, maxWindAngleChange);
		newWindDuration = Random.Range(minWindDuration, maxWindDuration);

		newWindTimer = newWindDuration;

		windAngle += newWindDelta * Mathf.Deg2Rad;
		// One subtraction keeps the angle within a single turn as long as each change stays under
		// 360 degrees.
		if(windAngle > RADIANS_IN_360_DEGREES) {
			windAngle -= RADIANS_IN_360_DEGREES;
		}

		windSpeed = Random.Range(minWindSpeed,maxWindSpeed);

		// Cosine and sine of the heading give a unit vector in the XZ plane, so the wind has no
		// vertical part and its length equals windSpeed.
		wind = windSpeed * new Vector3(Mathf.Cos(windAngle), 0, Mathf.Sin(windAngle));

		windLookRotation = Quaternion.LookRotation(wind);

	}

	float GetYDistanceToNearestMasterConstruct(Vector3 pos) {
		float minDist = float.MaxValue;
		List<Construct> cons = WorldConstructionBench.instance.GetAllMasterConstructs();

		foreach(Construct c in cons) {
			// Only the vertical offset counts; horizontal distance is ignored.
			minDist = Mathf.Min(minDist, Mathf.Abs(c.transform.position.y - pos.y));
		}
		// With no construct this is 1, as in GetYDistanceToFirstMasterConstruct: the wind is unscaled.
		return cons.Count > 0 ? minDist : 1.0f;
	}

	float GetYDistanceToFirstMasterConstruct(Vector3 pos) {
		Construct c = WorldConstructionBench.instance.GetFirstMasterConstruct();
		if(c) {
			return Mathf.Abs(c.transform.position.y - pos.y);
		}
		else {
			return 1.0f;
		}
	}

	public Vector3 GetWind(Vector3 pos) {
		if(useNearestMasterConstruct) {
			// The scale is 0.4 per unit of height but never below 1, so within 2.5 units the wind
			// is unscaled, and at 10 units it is 4 times stronger.
			return wind * Mathf.Max(GetYDistanceToNearestMasterConstruct(pos)*WIND_SPEED_MULTIPLIER_PER_UNIT_FROM_GROUND, 1.0f);
		}
		else {
			return wind * Mathf.Max(GetYDistanceToFirstMasterConstruct(pos) * WIND_SPEED_MULTIPLIER_PER_UNIT_FROM_GROUND, 1.0f);
		}
		
	}
}
