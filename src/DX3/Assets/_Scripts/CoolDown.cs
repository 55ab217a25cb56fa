/// <summary>
/// Counter kept between zero and maxValue: Heat adds up to the cap, Cool subtracts down to zero,
/// and IsCool is true only at exactly zero.
/// </summary>
public class CoolDown {

	private float maxValue;
	private float value;

	public CoolDown(float maxValue){
		this.maxValue = maxValue;
	}

	public void Cool(float dt){
		value = value > dt ? value - dt : 0f;
	}

	public void Heat(float v){
		value = value + v < maxValue ? value + v : maxValue;
	}

	public bool IsCool(){
		return value == 0f;
	}

	public float GetValue(){
		return value;
	}

	public float GetMaxValue(){
		return maxValue;
	}
}
