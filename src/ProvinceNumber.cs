/*
 * Eight provinces with implicit values 0 to 7; each name's number prefix is one above its value.
 */
using UnityEngine;

public enum ProvinceNumber
{
	m01Giyha,
	m02Lukha,
	m03Philiha,
	m04Tuiyas,
	m05Tatulmata,
	m06Mata,
	m07Poon,
	m08Pikoonya,
}
