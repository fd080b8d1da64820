/*
 * Shows the end-of-game result from Partida. A win shows the formatted score and any new record
 * place, a loss shows a defeat message, and buttons either replay or return to the main menu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FinDePartida : MonoBehaviour{
    public Text txtPuntuacion;
    public Text txtRecord;

    void Start(){
        if (Partida.perdedor == false){
            // ganador
            txtPuntuacion.text = ("Has conseguido " + Partida.puntuacion.ToString("##,0") + " puntos");

            int puestoRecord = Scoreboard.getInstance().VerificarNuevoRecord(Partida.puntuacion);
            // A place above zero means the score entered the record table; otherwise the record
            // line is left blank.
            if (puestoRecord > 0){
                txtRecord.text = "Nuevo récord (" + puestoRecord.ToString() + "º)";
            }
            else {
                txtRecord.text = string.Empty;
            }
        }
        else {
            // perdedor
            txtPuntuacion.text = ("HAS PERDIDO");
            txtRecord.text = "Las cápsulas han sido destruidas";
        }
    }

    void Update(){
    }

    public void OnSi(){
        SceneManager.LoadScene("GamePlay");
    }

    public void OnNo(){
        SceneManager.LoadScene("MenuPrincipal");
    }
}
