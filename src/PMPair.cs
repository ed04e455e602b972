public class PMPair<K, V> {
	public K Key;
	public V Value;

	public PMPair (K key, V value) {
		Key = key;
		Value = value;
	}
}
