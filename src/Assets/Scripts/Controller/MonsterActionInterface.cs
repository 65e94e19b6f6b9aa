// the animation events of a monster's attack (MonsterControllerLinker)
public interface MonsterActionInterface
{
	void Ready();
	void Attack();
	void Hit();
	void Finish();
}
