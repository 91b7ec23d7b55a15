/*
 * Fills an info panel from an Enemy. It shows the enemy's sprite and uses its GameObject name as
 * the description, followed by labelled health, damage, speed, money and armor values.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewEnemyPanelShowing : MonoBehaviour
{
    [Header("New enemy information views")]
    public Image ImageEnemySprite;
    public Text TextViewAboutEnemy;
    public Text TextViewEnemyHealth,
                      TextViewEnemyAttack,
                      TextViewEnemySpeed,
                     TextViewEnemyMoney,
                    TextViewEnemyArmor;

    public void Show(Enemy enemy)
    {
        ImageEnemySprite.sprite = enemy.gameObject.GetComponent<SpriteRenderer>().sprite;
        TextViewAboutEnemy.text = enemy.gameObject.name;
        TextViewEnemyHealth.text = "Health:" + enemy.Health;
        TextViewEnemyAttack.text = "Damage:" + enemy.Damage;
        // Speed is shown as the downward speed negated and scaled by 100, so a ConstantDownSpeed
        // of -0.02 reads as "Speed:2".
        TextViewEnemySpeed.text = "Speed:" + (-enemy.ConstantDownSpeed * 100f);
        TextViewEnemyMoney.text = "Money:" + enemy.Money;
        TextViewEnemyArmor.text = "Armor:" + enemy.Armor;
    }
}
