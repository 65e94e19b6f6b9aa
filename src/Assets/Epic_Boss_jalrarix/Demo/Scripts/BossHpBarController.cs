/*
 * Draws a boss HP bar split over up to three Image gauges. SetMaxHp fixes how many gauges are used
 * and how much HP each covers, and SetHp sets a target. Update slides the shown HP toward the
 * target at a fixed rate and refills the gauges.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BossHpBarController : MonoBehaviour
{
    private enum eHP_LEVEL
    {
        LEVEL_1,
        LEVEL_2,
        LEVEL_3,
        MAX_LEVEL
    }

    private const int _gaugeValue = 30000;

    [SerializeField]
    private List<Image> _bossHps = new List<Image>((int)eHP_LEVEL.MAX_LEVEL);

    private int _activeSlotCount = 0;
    private int _maxHp = 1;
    private int _hpPerGauge = 0;
    private int _targetHp = 0;
    private int _currentHp = 0;
    private int _amountPerSec = 30000;
    public void SetMaxHp(int maxHp)
    {
        _maxHp = maxHp;
        _currentHp = _maxHp;
        _targetHp = _maxHp;
        
        // One gauge per full 30000 HP, plus one, capped at 3: 75000 gives 3 gauges of 25000 each,
        // and 20000 gives a single gauge.
        _activeSlotCount = System.Math.Min(System.Math.Max(_maxHp / _gaugeValue, 0), ((int)eHP_LEVEL.MAX_LEVEL)-1) + 1;
        for(int idx=0; idx<(int)eHP_LEVEL.MAX_LEVEL; ++idx)
        {
            _bossHps[idx].gameObject.SetActive(idx < _activeSlotCount);
            _bossHps[idx].fillAmount = 1f;
        }
        
        _hpPerGauge = _maxHp / _activeSlotCount;
    }

    public void SetHp(int value)
    {
        if(_currentHp != value)
        {
            _targetHp = value;
        }
    }

    private void Update()
    {
        if(_currentHp == _targetHp)
        {
            return;
        }

        // At 60 fps this is about 500 HP per frame; the int cast drops any fraction.
        float sumAmount = Time.deltaTime * _amountPerSec;
        if(_currentHp > _targetHp)
            _currentHp = System.Math.Max(_currentHp - (int)sumAmount, _targetHp);
        else
            _currentHp = System.Math.Min(_currentHp + (int)sumAmount, _targetHp);

        int beginValue = 0;
        int endValue = _hpPerGauge;
        // Gauge i covers (i*_hpPerGauge, (i+1)*_hpPerGauge]. At 25000 per gauge and 40000 HP,
        // gauge 0 is full, gauge 1 shows 0.6 and gauge 2 is hidden.
        foreach(var img in _bossHps)
        {
            img.gameObject.SetActive(_currentHp > beginValue);
            if(_currentHp <= endValue)
            {
                int hp = _currentHp - beginValue;
                img.fillAmount = (float)hp / (float)_hpPerGauge ;
            }
            else
            {
                img.fillAmount = 1f;
            }

            beginValue += _hpPerGauge;
            endValue += _hpPerGauge;
        }
    }
}
