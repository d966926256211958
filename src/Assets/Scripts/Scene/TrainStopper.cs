using System.Collections.Generic;
using UnityEngine;

// Точка на пути поезда: если активна, поезд в радиусе radios замедляется до speedTrain
public class TrainStopper : MonoBehaviour {

	public float radios = 0.5f;	// Радиус касания поезда
	public bool activate;	// Точка тормозит поезд
	public bool playSound = true;	// Звук торможения
	public float speedTrain;	// До какой скорости замедляется поезд, 0 - остановка
	public float speedStopping = 2;	// Скорость замедления
	public bool simaphore;	// Точка семафора - дальше точки не проверяются

	// Поезд касается точки
	private bool isTrain;
	// Поезд дошёл до активной точки, сбрасывается в конце поездки
	private bool firstContact;
	private Transform _transform;

	// Все точки на сцене
	private static List<TrainStopper> list = new List<TrainStopper>();

	void Awake() {
		_transform = transform;
		list.Add(this);
	}

	void OnDestroy() {
		list.Remove(this);
	}

	public static TrainStopper[] GetList() {
		// A copy, so callers can iterate while stoppers are added or destroyed.
		return list.ToArray();
	}

	// Положение на земле
	public Vector3 GetPosition {
		get {
			// Height dropped: the point on the ground plane.
			return new Vector3(_transform.position.x, 0, _transform.position.z);
		}
	}

	public void TrainContactOn() {
		isTrain = true;
	}

	public void TrainContactOff() {
		isTrain = false;
	}

	public bool IsTrain {
		get {
			return isTrain;
		}
	}

	public bool SetFirstContact {
		set {
			firstContact = value;
		}
	}

	public bool GetFirstContact {
		get {
			return firstContact;
		}
	}
}
