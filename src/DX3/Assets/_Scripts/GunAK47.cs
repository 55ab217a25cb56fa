// the plain AK47: the VIP's sounds and firing, without its aim button (Player gives that to GunAK47VIP only)
public class GunAK47 : GunAK47VIP {
}
